/*
 * Maps the running platform and its major/minor version numbers to an OSType value, telling
 * NT-family releases apart from the older Windows 95 family.
 */
using System;

namespace ZenleLia.Helper
{
    public class OSHelper
    {
        public static OSType GetOS()
        {

            OperatingSystem os = Environment.OSVersion;
            PlatformID pid = os.Platform;
            int major = os.Version.Major;
            int minor = os.Version.Minor;
            switch (pid)
            {
                case PlatformID.Win32NT:
                    // NT 3.x and 4.x map by major number alone; 5.0, 5.1 and 5.2 are 2000, XP and
                    // 2003, and 6.0 and 6.1 are Vista and 7.
                    if (major == 3)
                    {
                        return OSType.WindowsNT35;
                    }
                    else
                        if (major == 4)
                    {
                        return OSType.WindowsNT40;
                    }
                    else
                            if (major == 5)
                    {
                        switch (minor)
                        {
                            case 0:
                                return OSType.Windows2000;

                            case 1:
                                return OSType.WindowsXP;

                            case 2:
                                return OSType.Windows2003;

                            default:
                                break;
                        }
                    }
                    else if (major == 6)
                    {
                        switch (minor)
                        {
                            case 0:
                                return OSType.WindowsVista;

                            case 1:
                                return OSType.Windows7;

                            default:
                                break;
                        }
                    }
                    // Any other NT version, such as 5.3, 6.2, or a major number above 6 or below
                    // 3, lands here and is reported as HigherThanWindows7.
                    return OSType.HigherThanWindows7;

                // The 9x family is told apart by its minor number under major 4: 0, 10 and 90.
                case PlatformID.Win32Windows:
                    if ((major == 4) && (minor == 0))
                    {
                        return OSType.Windows95;
                    }
                    if ((major == 4) && (minor == 10))
                    {
                        return OSType.Windows98;
                    }
                    if ((major == 4) && (minor == 90))
                    {
                        return OSType.WindowsMe;
                    }

                    break;
            }
            // Reached for unmatched 9x versions and for every platform other than the two Windows
            // families.
            return OSType.Unknow;

        }
    }
}

/*
 * Holds the shared names, ports, service identifiers and registry key used across the tools; it is
 * all compile-time constants with no logic. Because C# inlines const values into every assembly
 * that reads them, changing one here only takes effect in callers after they are rebuilt too.
 */
namespace HD_Tools
{
    public class Tools
    {
        /// <summary>
        /// Each name below repeats this prefix as a literal rather than building on it, so changing
        /// the prefix alone renames nothing.
        /// </summary>
        public const string Pre = "XP";
        //Exe file Name
        public const string AdbName = "XP-Adb";
        /// <summary>
        /// The bare name and the ".exe" name are kept as separate pairs, so a rename has to update
        /// both members of the pair to stay consistent.
        /// </summary>
        public const string AdbNameExe = "XP-Adb.exe";
        public const string AgentName = "XP-Agent";
        public const string AgentNameExe = "XP-Agent.exe";
        public const string ApkHandlerName = "XP-ApkHandler";
        public const string ApkHandlerNameExe = "XP-ApkHandler.exe";
        public const string CreateSymlinkName = "XP-CreateSymlink";
        public const string CreateSymlinkNameExe = "XP-CreateSymlink.exe";
        public const string FrontendName = "XP-Frontend";
        public const string FrontendNameExe = "XP-Frontend.exe";
        public const string LogCollectorName = "XP-LogCollector";
        public const string LogCollectorNameExe = "XP-LogCollector.exe";
        public const string LogRotatorName = "XP-LogRotator";
        public const string LogRotatorNameExe = "XP-LogRotator.exe";
        public const string LogRotatorServiceName = "XP-LogRotatorService";
        public const string LogRotatorServiceNameExe = "XP-LogRotatorService.exe";
        public const string QuitName = "XP-Quit";
        public const string QuitNameExe = "XP-Quit.exe";
        public const string RestartName = "XP-Restart";
        public const string RestartNameExe = "XP-Restart.exe";
        public const string RunAppName = "XP-RunApp";
        public const string RunAppNameExe = "XP-RunApp.exe";
        /// <summary>
        /// This is the executable name with ".config" appended, so it must follow any rename of the
        /// RunApp executable above.
        /// </summary>
        public const string RunAppConfigName =  "XP-RunApp.exe.config";
        public const string RunAppTempName = "XP-RunAppTemp";
        public const string RunAppTempNameExe = "XP-RunAppTemp.exe";
        public const string RunAppTempConfigName = "XP-RunAppTemp.exe.config";
        public const string RuntimeUninstallerName = "XP-RuntimeUninstaller";
        public const string RuntimeUninstallerNameExe = "XP-RuntimeUninstaller.exe";
        public const string ServiceName = "XP-Service";
        public const string ServiceNameExe = "XP-Service.exe";
        public const string StartLauncherName = "XP-StartLauncher";
        public const string StartLauncherNameExe = "XP-StartLauncher.exe";
        public const string TileCreatorName = "XP-TileCreator";
        public const string TileCreatorNameExe = "XP-TileCreator.exe";
        public const string UpdaterServiceName = "XP-UpdaterService";
        public const string UpdaterServiceNameExe =  "XP-UpdaterService.exe";

        /// <summary>
        /// A second prefix used by only the three helper executables that follow.
        /// </summary>
        public const string HDPre = "HD";
        public const string GLCheckName = "HD-GLCheck";
        public const string GLCheckNameExe = "HD-GLCheck.exe";
        public const string OptiPngName = "HD-OptiPng";
        public const string OptiPngNameExe = "HD-OptiPng.exe";
        public const string Png2icoName = "HD-png2ico";
        public const string Png2icoNameExe = "HD-png2ico.exe";

        /// <summary>
        /// These names return to the first prefix, so only the block just above uses the second
        /// one.
        /// </summary>
        public const string NetworkName =  "XP-Network";
        public const string NetworkNameExe = "XP-Network.exe";
        public const string BlockDeviceName = "XP-BlockDevice";
        public const string BlockDeviceNameExe = "XP-BlockDevice.exe";
        public const string SharedFolderName = "XP-SharedFolder";
        public const string SharedFolderNameExe = "XP-SharedFolder.exe";

        /// <summary>
        /// A short suffix kept apart from the executable names.
        /// </summary>
        public const string LockNameEx = "_XR";

        /// <summary>
        /// Two adjacent fixed ports, one for the agent and one for the frontend; anything else
        /// bound to either port on the machine would clash with them.
        /// </summary>
        public const int AgentServerPort = 4861;
        public const int FrontendServerPort = 4862;

        /// <summary>
        /// The number in each of these names matches its value, 5555 for TCP_5555_NAME.
        /// </summary>
        public const int TCP_5555_NAME = 5555;
        public const int TCP_6666_NAME = 6666;
        public const int TCP_7777_NAME = 7777;
        public const int TCP_9999_NAME = 9999;

        /// <summary>
        /// Unlike the block above, these values do not match their names: TCP_5555 is 5551, not
        /// 5555. Check which of the two members a caller actually reads.
        /// </summary>
        public const int TCP_5555 = 5551;
        public const int TCP_6666 = 6661;
        public const int TCP_7777 = 7771;
        public const int TCP_9999 = 9991;

        //service and device names  
        public const string BrivonorHdUpdaterSvcName = "xpstHdUpdaterSvc";
        /// <summary>
        /// Each service or driver has an internal name and a separate display name, and the
        /// internal name is what a lookup would match on.
        /// </summary>
        public const string BrivonorHdUpdaterSvcDisName = "landaTix Updater Service";
        public const string BrivonorHdLogRotatorSvcName = "xpstHdLogRotatorSvc";
        public const string BrivonorHdLogRotatorSvcDisName = "landaTix Log Rotator Service";
        public const string BrivonorHdAndroidSvcName = "xpstHdAndroidSvc";
        public const string BrivonorHdAndroidSvcDisName = "landaTix Android Service";
        public const string BrivonorHdDrvName =  "xpstHdDrv";
        public const string BrivonorHdDrvDisName = "landaTix Hypervisor";


        public const string BrilaLixRegister = "Zenmelia";
        /// <summary>
        /// The verbatim string keeps the backslash literal, giving a key path relative to a
        /// registry hive built from the name above.
        /// </summary>
        public const string BrilaLixRegisterPre = @"Software\Zenmelia";
    }
}

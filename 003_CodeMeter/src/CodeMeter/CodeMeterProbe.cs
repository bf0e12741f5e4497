/*
 * Decides whether the CodeMeter runtime is running and, where allowed, waits for it or starts it.
 * One instance is built when the type is first used, and its constructor runs detection once to
 * learn whether the platform is supported. Evaluate is the entry point: it probes for the runtime,
 * may then poll while a service starts, and may then launch an executable found from a configured
 * path or from several fallback directories. The available flag is shared by these steps, and each
 * later step stops early once an earlier one has set it.
 */
#pragma warning disable
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace CodeMeter
{
    internal class CodeMeterProbe
    {
        private enum RunMode
        {
            Silent = 0,
            Prompt = 1
        }

        private static readonly CodeMeterProbe instance;
        private const string RuntimeProcessName = "CodeMeter";
        private bool detectionDone;
        private bool runtimeDetected;
        /// <summary>
        /// Cached answer of the last evaluation; it becomes true at construction when detection
        /// throws PlatformNotSupportedException.
        /// </summary>
        private bool available;
        /// <summary>
        /// Set only when detection finished without PlatformNotSupportedException; Evaluate clears
        /// the cached answer on refresh only when this is true.
        /// </summary>
        private bool platformSupported;

        static CodeMeterProbe()
        {
            instance = new CodeMeterProbe();
        }

        private CodeMeterProbe()
        {
            available = false;
            platformSupported = false;
            try
            {
                // A PlatformNotSupportedException from detection leaves platformSupported false
                // and marks the runtime available, so on such a platform Evaluate returns true at
                // once and never probes.
                DetectRuntime();
                platformSupported = true;
            }
            catch (PlatformNotSupportedException)
            {
                available = true;
            }
        }

        internal static CodeMeterProbe GetInstance()
        {
            return instance;
        }

        internal bool IsAvailable()
        {
            return Evaluate(refresh: false);
        }

        internal bool Evaluate(bool refresh)
        {
            // Without refresh, a true cached answer is returned as is, while a false one is probed
            // again, so the runtime can be found later without passing refresh.
            if (refresh && platformSupported)
            {
                available = false;
            }
            else if (available)
            {
                return available;
            }
            // Probe first, then the two follow-up steps; both read and may overwrite available, so
            // this order matters.
            available = IsRuntimeRunning();
            WaitForServiceStartup();
            LaunchRuntimeIfNeeded();
            return available;
        }

        private void WaitForServiceStartup()
        {
            if (LicenseEnvironment.ᜀ() != LicenseEnvironment.EnvironmentKind.ᜂ)
            {
                return;
            }
            if (ServiceProbe.ᜃ())
            {
                return;
            }
            if (!IsStartModeAllowed(true, false))
            {
                return;
            }
            if (!IsWithinStartupWindow())
            {
                return;
            }
            // The value from Api.profiling.ᜃ is added to the millisecond tick count; for example,
            // adding 20000 lets the loop sleep about four times, and because each sleep is a fixed
            // 5000 ms the wait can overrun the deadline by up to five seconds.
            int deadline = Environment.TickCount + Api.profiling.ᜃ;
            while (!available && Environment.TickCount < deadline)
            {
                Thread.Sleep(5000);
                available = IsRuntimeRunning();
            }
        }

        private void LaunchRuntimeIfNeeded()
        {
            if (LicenseEnvironment.ᜀ() != LicenseEnvironment.EnvironmentKind.ᜂ)
            {
                return;
            }
            if (ServiceProbe.ᜃ())
            {
                return;
            }
            if (available)
            {
                return;
            }
            if (!Environment.UserInteractive)
            {
                return;
            }
            if (!Api.profiling.pv)
            {
                return;
            }
            // A configured path without an .exe extension (compared case-insensitively) is treated
            // as a directory, and the runtime file name is appended to it.
            FileInfo fileInfo = new FileInfo(Api.profiling.ᜀ());
            if (fileInfo.Extension.ToLower() != ".exe")
            {
                fileInfo = new FileInfo(Path.Combine(Api.profiling.ᜀ(), ServiceControllerReflection.GetCodeMeterFileName()));
            }
            // When the delayed automatic start mode is allowed, the file is run with /i in silent
            // mode, which waits for the service; otherwise it is run plainly and assumed started
            // after a pause.
            bool started = IsStartModeAllowed(true, true) ? Launch(fileInfo, install: true) : Launch(fileInfo);
            available = started;
        }

        private void WaitAfterLaunch()
        {
            Thread.Sleep(5000);
        }

        private bool Launch(FileInfo fileInfo)
        {
            return Launch(fileInfo, install: false);
        }

        private bool Launch(FileInfo fileInfo, bool install)
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo();
            // The given file is tried first; if it is null or fails to start, the search below is
            // used, and that fallback always runs without arguments in prompt mode.
            if (fileInfo != null)
            {
                processStartInfo.FileName = fileInfo.FullName;
                processStartInfo.Arguments = install ? "/i" : "";
                RunMode mode = install ? RunMode.Silent : RunMode.Prompt;
                if (StartProcess(processStartInfo, mode))
                {
                    return true;
                }
            }
            string fileName = FindRuntimeExecutable();
            // The search returns an empty string when nothing is found, and File.Exists returns
            // false for it, so this returns false.
            if (!File.Exists(fileName))
            {
                return false;
            }
            processStartInfo = new ProcessStartInfo();
            processStartInfo.FileName = new FileInfo(fileName).FullName;
            return StartProcess(processStartInfo, RunMode.Prompt);
        }

        private string FindRuntimeExecutable()
        {
            // Lookup order: current directory, beside the executing assembly, beside the entry
            // assembly, then beside the process main module; only the last lookup has its
            // exceptions caught.
            string currentDirectoryPath = Path.Combine(Environment.CurrentDirectory, ServiceControllerReflection.GetCodeMeterFileName());
            if (File.Exists(currentDirectoryPath))
            {
                return currentDirectoryPath;
            }
            string executingAssemblyPath = GetPathBesideExecutingAssembly();
            if (File.Exists(executingAssemblyPath))
            {
                return executingAssemblyPath;
            }
            string entryAssemblyPath = GetPathBesideEntryAssembly();
            if (File.Exists(entryAssemblyPath))
            {
                return entryAssemblyPath;
            }
            try
            {
                string text = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), ServiceControllerReflection.GetCodeMeterFileName());
                if (File.Exists(text))
                {
                    return text;
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        private string GetPathBesideExecutingAssembly()
        {
            // Assemblies loaded from the global assembly cache have no useful neighbouring
            // directory, so the empty result makes the File.Exists check fail.
            if (Assembly.GetExecutingAssembly().GlobalAssemblyCache)
            {
                return string.Empty;
            }
            Uri uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            // Uri moves a '#' in the path into Fragment, so it is appended back to rebuild the
            // real file path.
            return Path.Combine(Path.GetDirectoryName(uri.LocalPath + uri.Fragment), ServiceControllerReflection.GetCodeMeterFileName());
        }

        private string GetPathBesideEntryAssembly()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            // GetEntryAssembly returns null when the process was not started from a managed
            // executable.
            if (assembly == null)
            {
                return string.Empty;
            }
            if (assembly.GlobalAssemblyCache)
            {
                return string.Empty;
            }
            Uri uri = new Uri(assembly.CodeBase);
            return Path.Combine(Path.GetDirectoryName(uri.LocalPath + uri.Fragment), ServiceControllerReflection.GetCodeMeterFileName());
        }

        private bool StartProcess(ProcessStartInfo startInfo, RunMode mode)
        {
            if (startInfo == null)
            {
                throw new ArgumentNullException("ProcessStartInfo");
            }
            bool result = false;
            Process process = new Process();
            process.StartInfo = startInfo;
            try
            {
                // Any exception while starting, including from the service wait, leaves result
                // false.
                if (process.Start())
                {
                    if (mode == RunMode.Silent)
                    {
                        // Silent launches report success only if the service is confirmed running
                        // within the 30 passed here.
                        result = EnsureServiceRunning(30u);
                    }
                    if (mode == RunMode.Prompt)
                    {
                        // Prompt launches are not checked; after a fixed five-second pause they
                        // count as started.
                        WaitAfterLaunch();
                        result = true;
                    }
                }
            }
            catch
            {
                return result;
            }
            return result;
        }

        private bool IsStartModeAllowed(bool automatic, bool delayed)
        {
            // When ServiceProbe.ᜃ() is true, every start mode counts as allowed without querying
            // the service controller.
            if (ServiceProbe.ᜃ())
            {
                return true;
            }
            return ServiceControllerReflection.IsStartModeAllowed(automatic, delayed);
        }

        private bool DetectRuntime()
        {
            if (detectionDone)
            {
                return runtimeDetected;
            }
            try
            {
                // The flag is set before probing, so a probe that throws is not retried and the
                // cached false is returned on later calls.
                detectionDone = true;
                if (LicenseEnvironment.ᜀ() == LicenseEnvironment.EnvironmentKind.ᜂ && !ServiceProbe.ᜃ())
                {
                    runtimeDetected = IsRuntimeProcessRunning();
                }
                else if (LicenseEnvironment.ᜀ() != LicenseEnvironment.EnvironmentKind.ᜀ)
                {
                    runtimeDetected = true;
                }
                else
                {
                    runtimeDetected = IsAlternativeRuntimeRunning();
                }
            }
            catch (InvalidOperationException)
            {
                runtimeDetected = false;
                return runtimeDetected;
            }
            return runtimeDetected;
        }

        private bool IsRuntimeProcessRunning()
        {
            return CheckRuntimeProcess();
        }

        private bool IsAlternativeRuntimeRunning()
        {
            return CheckAlternativeRuntime();
        }

        private bool IsRuntimeRunning()
        {
            // Unlike detection, which reports true for other kinds, runtime checks return false
            // for every kind except ᜂ and ᜀ.
            if (LicenseEnvironment.ᜀ() == LicenseEnvironment.EnvironmentKind.ᜂ)
            {
                return CheckRuntimeProcess();
            }
            if (LicenseEnvironment.ᜀ() != LicenseEnvironment.EnvironmentKind.ᜀ)
            {
                return false;
            }
            return CheckAlternativeRuntime();
        }

        private bool CheckRuntimeProcess()
        {
            if (ServiceProbe.ᜃ())
            {
                return true;
            }
            // Any process named CodeMeter counts, whoever started it.
            return Process.GetProcessesByName("CodeMeter").Length != 0;
        }

        private bool CheckAlternativeRuntime()
        {
            return false;
        }

        private bool EnsureServiceRunning(uint timeoutSeconds = 0u)
        {
            return ServiceControllerReflection.EnsureServiceRunning(timeoutSeconds);
        }

        private bool IsWithinStartupWindow()
        {
            ulong limit = Api.profiling.qa;
            // Environment.TickCount turns negative after about 24.9 days of uptime; cast through
            // long to ulong it becomes a value near 2^64, so this check then returns false.
            return (ulong)(long)Environment.TickCount <= limit;
        }
    }
}

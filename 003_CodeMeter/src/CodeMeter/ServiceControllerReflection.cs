using System;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;

namespace CodeMeter
{
  /// <summary>Accesses the CodeMeter Service through a reflected ServiceController.</summary>
  internal static class ServiceControllerReflection
  {
    private const string CodeMeterFileName = "CodeMeter.exe";
    private static Assembly serviceProcessAssembly;
    private static Type serviceControllerType;
    private static object serviceController;

    /// <summary>
    /// Created once on first use for the service named CodeMeter.exe and reused afterwards.
    /// </summary>
    private static object Controller => serviceController ?? (serviceController = Activator.CreateInstance(GetServiceControllerType(), new object[1]
    {
      (object) "CodeMeter.exe"
    }));

    /// <summary>
    /// Loads System.ServiceProcess by the exact reference this assembly was built against and
    /// caches the type; First throws if no such reference exists.
    /// </summary>
    private static Type GetServiceControllerType()
    {
      if (serviceControllerType == null)
      {
        if (serviceProcessAssembly == null)
          serviceProcessAssembly = Assembly.Load(Assembly.GetExecutingAssembly().GetReferencedAssemblies()
            .Where<AssemblyName>((Func<AssemblyName, bool>) (a => a.Name.Equals("System.ServiceProcess")))
            .First<AssemblyName>());
        serviceControllerType = serviceProcessAssembly.GetType("System.ServiceProcess.ServiceController");
      }

      return serviceControllerType;
    }

    private static MethodInfo GetStartTypeMethod() => GetServiceControllerType().GetMethod("get_StartType");

    private static MethodInfo GetStatusMethod() => GetServiceControllerType().GetMethod("get_Status");

    private static MethodInfo GetWaitForStatusMethod() => GetServiceControllerType().GetMethod("WaitForStatus",
      new Type[2] { typeof(ServiceControllerStatus), typeof(TimeSpan) });

    private static MethodInfo GetRefreshMethod()
    {
      return GetServiceControllerType().GetMethod("Refresh");
    }

    /// <summary>Gets the name of the CodeMeter Service (CodeMeter process).</summary>
    /// <returns>The name of the CodeMeter process.</returns>
    internal static string GetCodeMeterFileName()
    {
      return "CodeMeter.exe";
    }

    /// <summary>Checks whether the start mode of the CodeMeter Service is one of the allowed ones.</summary>
    /// <param name="allowAutomatic">Whether an automatic start mode is accepted.</param>
    /// <param name="allowManual">Whether a manual start mode is accepted.</param>
    /// <returns>True in case the start mode is accepted. False otherwise, also if it cannot be read.</returns>
    internal static bool IsStartModeAllowed(bool allowAutomatic, bool allowManual)
    {
      // When the probe reports true, the start mode is not read and any mode is accepted.
      if (ServiceProbe.ᜃ())
        return true;

      ServiceStartMode serviceStartMode;
      try
      {
        // Any failure, including the service not existing, counts as not allowed.
        serviceStartMode = (ServiceStartMode) GetStartTypeMethod().Invoke(Controller, new object[0]);
      }
      catch (Exception)
      {
        return false;
      }

      if (serviceStartMode == ServiceStartMode.Automatic && allowAutomatic)
        return true;
      return serviceStartMode == ServiceStartMode.Manual && allowManual;
    }

    /// <summary>Checks whether the CodeMeter Service is running.</summary>
    /// <param name="timeoutSeconds">An optional timeout in seconds to wait for the service to be running. Defaults to 0.</param>
    /// <returns>True in case the CodeMeter Service is running, False otherwise.</returns>
    internal static bool EnsureServiceRunning(uint timeoutSeconds = 0)
    {
      // When the probe reports true, the service is taken as running without checking.
      if (ServiceProbe.ᜃ())
        return true;

      // Exceptions from this first status read are not caught and reach the caller.
      ServiceControllerStatus controllerStatus = (ServiceControllerStatus) GetStatusMethod().Invoke(Controller, new object[0]);
      if (controllerStatus != ServiceControllerStatus.Running)
      {
        try
        {
          // With the default timeout of 0 this waits for no time, so a service not yet running
          // gives false through the timeout path.
          GetWaitForStatusMethod().Invoke(Controller,
            new object[2]
            {
              (object) ServiceControllerStatus.Running,
              (object) TimeSpan.FromSeconds((double) timeoutSeconds)
            });
        }
        catch (TargetInvocationException ex) when (ex.InnerException is System.ServiceProcess.TimeoutException)
        {
          // Reflection wraps the timeout in TargetInvocationException, so the filter checks the
          // inner exception.
          return false;
        }

        // The controller caches status, so it must be refreshed before reading it again.
        GetRefreshMethod().Invoke(Controller, new object[0]);
        controllerStatus = (ServiceControllerStatus) GetStatusMethod().Invoke(Controller, new object[0]);
      }

      return controllerStatus == ServiceControllerStatus.Running;
    }
  }
}

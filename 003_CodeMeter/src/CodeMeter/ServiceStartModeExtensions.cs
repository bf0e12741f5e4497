/*
 * Reads a Windows service's start mode through WMI's Win32_Service, turning its StartMode text
 * into ServiceStartMode and returning Disabled whenever the value cannot be read or mapped.
 */
using System;
using System.Management;
using System.ServiceProcess;

namespace CodeMeter
{
  internal static class ServiceStartModeExtensions
  {
    internal static ServiceStartMode GetStartMode(this ServiceController service)
    {
      ServiceStartMode serviceStartMode = new ServiceStartMode();
      try
      {
        string obj = new ManagementObject(
                             new ManagementPath("Win32_Service.Name='" + service.ServiceName + "'"))["StartMode"]
                         .ToString();
        // WMI reports automatic start as "Auto", which Enum.TryParse would not match to the
        // Automatic member.
        if ("Auto" == obj)
          obj = "Automatic";
        // IsDefined rejects numeric strings that TryParse accepts but that name no member.
        return Enum.TryParse<ServiceStartMode>(obj, out serviceStartMode) &&
               Enum.IsDefined(typeof(ServiceStartMode), serviceStartMode)
          ? serviceStartMode
          : ServiceStartMode.Disabled;
      }
      catch (ManagementException ex)
      {
        return ServiceStartMode.Disabled;
      }
    }
  }
}

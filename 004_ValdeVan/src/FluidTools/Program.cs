using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Net;

using Microsoft.Win32;

using FTAnalysis;
using GalriVia;
using GalriVia.OS;
using LicenseInfo = GalriVia._c273_;

namespace FluidTools
{
  static class Program
  {
    static System.ComponentModel.BackgroundWorker _SplashScreenThread = null;
    public static AboutBoxFluidDraw6 _SplashScreen = null;
    static volatile bool _SplashScreenFailed = false;
    // the main window reaches the splash screen under this name
    public static AboutBoxFluidDraw6 _f2702_ { get { return _SplashScreen; } }
    public static string loadthis = "";
    public static bool force_new_instance = false;

    static Mutex _mutex;

    static void EnableTls12ForDotNet462()
    {
      try
      {
        ServicePointManager.SecurityProtocol =
          SecurityProtocolType.Tls |
          SecurityProtocolType.Tls11 |
          SecurityProtocolType.Tls12;
      }
      catch (Exception)
      {
      }
    }

    static void ReportException( object o )
    {
    }

    static void UnhandledExceptionHandler( object sender, UnhandledExceptionEventArgs e )
    {
      ReportException( e.ExceptionObject );
    }

    static void ThreadExceptionHandler( object sender, ThreadExceptionEventArgs e )
    {
      ReportException( e.Exception );
    }


    /// <summary>Shows a progress value in the splash box (the wait dialogs of the start hand their progress on to it).</summary>
    public static void _fd01_( int val ) { SplashScreenProgress( val ); }

    /// <summary>Set when the program must not close while no licence was found; nothing in this version sets it.</summary>
    public static bool _f2708_ = false;

    public static void SplashScreenProgress( Int32 val )
    {
      try
      {
        if ( _SplashScreen != null && !_SplashScreen.is_disposed )
        {
          _SplashScreen.set_progress_value( val );
        }
      }
      catch { }
    }

    static void _bwSplashScreen_DoWork( object sender, System.ComponentModel.DoWorkEventArgs e )
    {
      try
      {
        e.Result = e.Argument;
        _SplashScreen = new AboutBoxFluidDraw6( true, SharedResources.language_program, (MainFrame)e.Argument, SharedResources.GetLic( SharedResources._lic.FluidDrawV7 ) );
        _SplashScreen.StartPosition = FormStartPosition.CenterScreen;
        _SplashScreen.ShowDialog();
      }
      catch { _SplashScreenFailed = true; }
    }

    static void _bwSplashScreen_RunWorkerCompleted( object sender, System.ComponentModel.RunWorkerCompletedEventArgs e )
    {
      try
      {
        MainFrame m = (MainFrame)e.Result;
        m.BringToFront();
        m.Activate();
        _SplashScreen.Dispose();
      }
      catch { }

      _SplashScreen = null;
    }

    static void CreateSplashScreen( MainFrame m )
    {
      // show splash screen
      try
      {
        _SplashScreenThread = new System.ComponentModel.BackgroundWorker();
        _SplashScreenThread.WorkerSupportsCancellation = false;
        _SplashScreenThread.DoWork += _bwSplashScreen_DoWork;
        _SplashScreenThread.RunWorkerCompleted += _bwSplashScreen_RunWorkerCompleted;
        _SplashScreenThread.RunWorkerAsync( m );

        while ( _SplashScreen == null && !_SplashScreenFailed )
        {
          System.Threading.Thread.Sleep( 100 );
        }
      }
      catch { }
    }



    static public string FileVersion
    {
      get
      {
        return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
      }
    }

    [STAThread]
    static void Main( string[] args )
    {
      // Export circuit 
      try
      {
        if ( args.Length != 0 )
        {
          string dbLangFile = Path.GetFullPath( Path.Combine( Directory.GetCurrentDirectory(), "..\\db\\lang.db" ) );
          if ( !File.Exists( dbLangFile ) )
          {
            dbLangFile = Path.GetFullPath( Path.Combine( Path.GetDirectoryName( Process.GetCurrentProcess().MainModule.FileName ), "..\\db\\lang.db" ) );
          }
          
          string dbComponentsFile = Path.GetFullPath( Path.Combine( Directory.GetCurrentDirectory(), "..\\bin\\compat.kb" ) );
          if ( !File.Exists( dbComponentsFile ) )
          {
            dbComponentsFile = Path.GetFullPath( Path.Combine( Path.GetDirectoryName( Process.GetCurrentProcess().MainModule.FileName ), "..\\bin\\compat.kb" ) );
          }

          if ( File.Exists( dbLangFile ) && File.Exists( dbComponentsFile ) )
          {
            string exportFile;
            if ( VeldeVio.CrossPlattformXMLExport.Export( args, dbLangFile, dbComponentsFile, "FluidDraw Professional", FileVersion, out exportFile ) )
            {
              // sucess
              return;
            }
          }
        }
      }
      catch
      {
      }

      bool new_instance_created = true;
      SharedResources.callers_process_id = Process.GetCurrentProcess().Id;

#if !_TESTING_POINT_
      try
      {
        RegistryKey key = Registry.CurrentUser.OpenSubKey( MainFrame.RegKeyRoot );
        if ( key != null ) key.Close();
        else
        {
          try
          {
            RegistryHelper.CopySubTree( Registry.CurrentUser, "SOFTWARE\\ValdeVan\\FluidDraw6", MainFrame.RegKeyRoot );
          }
          catch { }
        }

        _mutex = new Mutex( true, "{a71c0642-1757-49f9-9213-bf2112d7b4fc}", out new_instance_created );

        bool fp7 = Path.GetFileNameWithoutExtension( Process.GetCurrentProcess().MainModule.ModuleName.ToUpper() ) == "FLUIDDRAWP7";

        try
        {
          if ( fp7 )
          {
            key = Registry.CurrentUser.OpenSubKey( MainFrame.RegKeyStartUp );
            if ( key != null )
            {
              Boolean.TryParse( key.GetValue( "AllowMultipleAppInstances" ).ToString(), out FluidTools.Program.force_new_instance );
              key.Close();
            }
          }
        }
        catch { }

        try
        {
          // explicitly opened *.tmp file: no new instance
          if ( args.Length != 0 && args[ 0 ].ToLower().EndsWith( ".tmp" ) && File.Exists( args[ 0 ] ) )
            FluidTools.Program.force_new_instance = false;
        }
        catch { }

        bool session_differ = false;
        if ( !new_instance_created || Program.force_new_instance )
        {
          if ( fp7 && args.Length != 0 && args[ 0 ] == "--restart" )
          {
            Program.force_new_instance = true;
          }

          if ( args.Length > 0 )
          {
            // use the previously started instance instead
            RegistryKey key_p = Registry.CurrentUser.CreateSubKey( MainFrame.RegKeyOpenPassedFiles );
            if ( key_p != null )
            {
              Int32 ctr = 1;
              foreach ( string s in args )
              {
                if ( !( s.StartsWith( "TECH=" ) || s.StartsWith( "--admin" ) || s.StartsWith( "--register" ) ) )
                {
                  key_p.SetValue( "File" + ctr.ToString(), s );
                  if ( ctr++ >= 64 )
                    break;
                }
              }
              key_p.Close();
            }
          }

          {
            // find FluidDraw process
            List<Process> ps = new List<Process>();
            Process[] processList = null;

            processList = System.Diagnostics.Process.GetProcessesByName( System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName );
            if ( processList.Length > 0 )
              ps.AddRange( processList );
            processList = System.Diagnostics.Process.GetProcessesByName( Path.GetFileNameWithoutExtension( Application.ExecutablePath ) );
            if ( processList.Length > 0 )
              ps.AddRange( processList );
            processList = System.Diagnostics.Process.GetProcessesByName( "fluiddrawp7" );
            if ( processList.Length > 0 )
              ps.AddRange( processList );

            foreach ( Process p in ps )
            {
              // get different user session
              if ( p.SessionId != Process.GetCurrentProcess().SessionId )
                session_differ = true;

              if ( p.MainWindowHandle != IntPtr.Zero && p.SessionId == Process.GetCurrentProcess().SessionId && !Program.force_new_instance )
              {
                // notify FluidDraw to open project file(s) immediately
                Win32Interop.SendMessage( p.MainWindowHandle, 6, 11067, 2265 );

                // found window: activate it
                if ( Win32Interop.IsIconic( p.MainWindowHandle ) )
                  Win32Interop.ShowWindow( p.MainWindowHandle, 9 );
                Win32Interop.SetForegroundWindow( p.MainWindowHandle );
                Thread.Sleep( 500 );
              }
            }
            if ( !Program.force_new_instance )
              return;
          }
        }

        if ( Program.force_new_instance && !session_differ )
          LicenseInfo.GetTeldevelInfo( Application.ExecutablePath, 6 );

      }
      catch { }
#endif

      if ( Environment.OSVersion.Platform == PlatformID.Win32NT &&
            Environment.OSVersion.Version.Major < 7 && Environment.OSVersion.Version.Minor < 2 )
      {
        EnableTls12ForDotNet462();
      }

      {
        RegistryKey key = Registry.CurrentUser.CreateSubKey( @"SOFTWARE\Zallevia\FluidDraw" );
        if ( key != null )
        {
          try
          {
            string exe_url = Path.GetFullPath( Application.ExecutablePath );
            key.SetValue( "ExePathP", exe_url );
          }
          catch { }
        }

        Application.ThreadException += ThreadExceptionHandler;
        AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
        Application.EnableVisualStyles();

        MainFrame f;
        {
          // check versions
          Int32 assembly_version = FTOS.FileData.GetRelativeFileData( Application.ExecutablePath );
          string program_version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
          if ( assembly_version.ToString() != program_version.Replace( ".", "" ) )
          {
            // version mismatch
            MessageBox.Show( "Invalid file version. Please re-run setup.", "FluidDraw Professional", MessageBoxButtons.OK, MessageBoxIcon.Hand );
            return;
          }

          try
          {
            f = new MainFrame( args );
            f.show_splash_screen = ( new_instance_created || ( args != null && args.Length > 0 && args[ 0 ] == "--restart" ) );

            // show the splash screen only if the shift key and the ctrl key are not down
            if ( Control.ModifierKeys == ( Keys.Shift | Keys.Control ) )
              f.show_splash_screen = false;

            // show splash screen
            Program.CreateSplashScreen( f );

            Application.Run( f );
          }
          catch { }
        }
      }

#if !_TESTING_POINT_
      // now check only FluidDraw is at first instance
      LicenseInfo.GetTeldevelInfo( Application.ExecutablePath, 10 );
#endif

    }

    static bool has_visualstudio_installed( string sub_key )
    {
      bool a = false;
      try
      {
        // open subkey
        RegistryKey key = Registry.LocalMachine.OpenSubKey( sub_key );
        if ( key != null )
        {
          string sProdID = (string)key.GetValue( "PROD_ID", "" );
          if ( sProdID != null && sProdID.Length > 11 )
            a = true;

          // finished
          key.Close();
        }
      }
      catch { }

      return a;
    }

    static string getProgramLanguage()
    {
      // set default language
      string r = "ENUS";

      try
      {
        RegistryKey key = Registry.Users.OpenSubKey( @".DEFAULT\Software\ValdeVan\FluidSIM6\Settings\Default" );
        if ( key != null )
        {
          r = (string)key.GetValue( "LanguageProgram", r );
          key.Close();
        }
      }
      catch { }

      return r;
    }
  }
}

/*
 * Sets up Windows Forms rendering and assembly resolution, then builds the main form; a
 * construction failure either ends quietly or shows a modal error report, and the message loop
 * runs only if construction succeeded.
 */
using System;
using System.Windows.Forms;
using DVDVideoSoft;
using DVDVideoSoft.AppFx;
using DVDVideoSoft.Utils;
using DVDVideoSoft.Controls;
using DVDVideoSoft.VideoUtils;
using DVDVideoSoft.AppFxApi;
using DVDVideoSoft.DialogForms;
using DVDVideoSoft.YouTubeUploader;


namespace AppLauncher
{
    internal static class ApplicationLauncher
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void StartApplication()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Startup.Initializer.ActivateAssemblyResolver();
            FreeYouTubeUploader.Main o = null;
            try
            {
                o = new FreeYouTubeUploader.Main();
            }
            catch (CaughtAndHandledException)
            {
                // This failure needs no further report, so a null form simply ends startup without
                // Application.Run.
                o = null;
            }
            catch (Exception ex)
            {
                // Any other exception is shown modally with its message and the program's icon;
                // the form stays null.
                var form = new ErrorReportForm(null, ex.Message);
                form.ProgramPageUrlSubstring = FreeYouTubeUploader.Main.GetProgramPageUrlSubstring();
                form.Icon = FreeYouTubeUploader.Properties.Resources.FormIcon;
                form.ShowModal(null);
            }
            if (o != null)
            {
                Application.Run(o);
            }
        }
    }
}

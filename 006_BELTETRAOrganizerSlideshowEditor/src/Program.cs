using System;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow.Editor
{
    static class Program
    {
        /// <summary>
        /// Starts the editor; the first argument, if any, is a slideshow file to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The registration may fail (it returns false then); the program starts all the same.
            var fileAssociationRegistry = new FileAssociationRegistry();
            if (!fileAssociationRegistry.IsRegistered(".shw"))
                fileAssociationRegistry.RegisterFileAssociation(".shw", "BELTETRA.Slideshow", "Slideshow", Application.ExecutablePath, Application.ExecutablePath);

            var view = new MainForm();
            var presenter = new MainViewPresenter(view);
            presenter.Setup(args);
            Application.Run(view);
        }
    }
}

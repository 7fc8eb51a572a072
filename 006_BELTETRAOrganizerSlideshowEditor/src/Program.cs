using System;
using System.Windows.Forms;

using BELTETRA.Organizer.Core;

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
            // An exception from a UI event is shown to the user, and the program goes on.
            var messageService = new MessageboxMessageService();
            Application.ThreadException += (sender, e) => messageService.ShowErrorMessage(view, Resources.Texts.Error, e.Exception.Message);
            var presenter = new MainViewPresenter(view);
            presenter.Setup(args);
            Application.Run(view);
        }
    }
}

/*
 * Drives the dialog for relocating pictures whose stored paths no longer exist. SetImages keeps
 * only those missing pictures as FileLocation entries and shows them. The user can then search a
 * chosen folder tree for every entry at once, or pick one file by hand for the selected row. Each
 * change refreshes the view. Locations hands the same entries, updated in place, to the caller
 * after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELTETRA.Organizer.Presentation;
using BELTETRA.Organizer.Slideshow.Drawing;

namespace BELTETRA.Organizer.Slideshow
{
    public class LocatePicturesPresenter : Presenter<LocatePicturesForm>
    {
        private IList<FileLocation> fileLocations;

        public LocatePicturesPresenter()
        {
            this.fileLocations = new List<FileLocation>();
        }

        public void SetImages(IList<IndexAwareImage> images)
        {
            this.fileLocations = images
                .Where(i => !File.Exists(i.Path))
                .Select(i => new FileLocation(i.Index, i.Path))
                .ToList();

            UpdateView();
        }

        public IList<FileLocation> Locations
        {
            get { return this.fileLocations; }
        }

        void View_RequestAutoFind(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (DialogResult.OK == dialog.ShowDialog(View))
                {
                    this.AutoFind(dialog.SelectedPath);
                }
            }
        }

        private void AutoFind(string rootDirectory)
        {
            Cursor.Current = Cursors.WaitCursor;
            PictureFinder finder = new PictureFinder(new DirectoryInfo(rootDirectory));

            foreach (FileLocation fileLocation in this.fileLocations)
            {
                IList<LocationMatch> locationMatches = finder.Find(fileLocation.Name);
                // Only the first match is used, so same-named files elsewhere in the tree are
                // ignored. Entries with no match keep their current NewPath.
                LocationMatch locationMatch = locationMatches.FirstOrDefault();
                if (locationMatch != null)
                {
                    fileLocation.Apply(locationMatch);
                }
            }
            this.UpdateView();
            Cursor.Current = Cursors.Default;
        }

        void View_RequestManualFind(object sender, EventArgs e)
        {
            DiskPictureSelectionService selectionService = new DiskPictureSelectionService(View);
            Model.IPicture picture = selectionService.Select().FirstOrDefault();
            if (picture != null)
            {
                // SelectedIndex is used directly as a position in fileLocations, so the view's
                // rows must stay in the order passed to ShowLocations.
                this.fileLocations[View.SelectedIndex].Apply(new LocationMatch(picture.Location));
                this.UpdateView();
            }
        }

        private void UpdateView()
        {
            View.ShowLocations(this.fileLocations);
        }

        void View_RequestApplyChanges(object sender, EventArgs e)
        {
            View.DialogResult = DialogResult.OK;
            View.Close();
        }
    }
}

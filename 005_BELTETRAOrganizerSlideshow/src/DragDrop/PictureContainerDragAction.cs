/*
 * Accepts drags of a picture container, offering Copy only when it holds at least one picture, and
 * on drop passes all of its pictures to the presenter.
 */
using System.Windows.Forms;
using BELTETRA.Organizer.Core.DragDrop;

namespace BELTETRA.Organizer.Slideshow.DragDrop
{
    public class PictureContainerDragAction : DragActionBase<IPictureContainer>
    {

        private EditSlideShowPresenter presenter;

        public PictureContainerDragAction(EditSlideShowPresenter presenter)
        {
            this.presenter = presenter;
        }

        protected override void InternalDragEnter(DragEventArgs e, IPictureContainer arg)
        {
            // With zero pictures Effect is left unchanged, so no copy is offered.
            if (arg.PictureCount > 0)
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        protected override void InternalDragDrop(DragEventArgs e, IPictureContainer arg)
        {
            presenter.AddPictures(arg.Pictures);
        }
    }
}

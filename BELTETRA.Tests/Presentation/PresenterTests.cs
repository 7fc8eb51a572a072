/*
 * Supplies small WinForms views and presenters for the presentation layer, then tests with them.
 * ItemView raises RequestSave from Save and records the item from SetItem. OpenView adds a
 * RequestOpen event that ItemViewPresenter has no method for. ItemViewPresenter counts saves in
 * its private View_RequestSave and exposes ShowSubDialog, and DialogView closes itself with a
 * fixed DialogResult as soon as it is shown. The tests check that ViewEventRegister binds and
 * unbinds these handlers, that ViewEvent uses a fixed sender, and how a presenter binds its view,
 * runs sub-dialogs and is disposed.
 */
using System;
using System.Windows.Forms;
using BELTETRA.Organizer.Presentation;
using Xunit;

namespace BELTETRA.Tests.Presentation
{
    /// <summary>
    /// Only SetItem keeps state. The other IItemView members do nothing, so the tests see nothing
    /// but the item and the RequestSave event.
    /// </summary>
    public class ItemView : Form, IItemView<string>
    {
        public event EventHandler RequestSave;

        public string Item;

        public void Save()
        {
            RequestSave?.Invoke(this, EventArgs.Empty);
        }

        public void SetMode(IViewMode mode) { }

        public void SetItem(string item) { Item = item; }

        public void UpdateItem(string item) { }

        public void Clear() { }
    }

    /// <summary>
    /// RequestOpen is never raised; it exists so the view has an event with no matching presenter
    /// method.
    /// </summary>
    public class OpenView : ItemView
    {
        public event EventHandler RequestOpen;
    }

    public class ItemViewPresenter : ItemPresenter<ItemView, string>
    {
        public int Saves;

        /// <summary>
        /// This handler is private and the test never calls it; Saves changes only if the register
        /// or presenter binds it to RequestSave.
        /// </summary>
        private void View_RequestSave(object sender, EventArgs e)
        {
            Saves++;
        }

        public bool Sub(IPresenter presenter)
        {
            return ShowSubDialog(presenter);
        }
    }

    public class DialogView : Form, IView
    {
        public DialogView(DialogResult result)
        {
            // Setting DialogResult and closing inside Shown ends a modal display at once with the
            // given result. That lets Sub return true for OK and false for Cancel with no user
            // input.
            Shown += (s, e) => { DialogResult = result; Close(); };
        }
    }

    public class DialogPresenter : Presenter<DialogView>
    {
        public DialogPresenter(DialogResult result) : base(new DialogView(result)) { }
    }

    public class PresenterTests
    {
        [Fact]
        public void RegisterBindsRequestEventsOrThrowsForUnmatched()
        {
            using (var presenter = new ItemViewPresenter())
            using (var view = new OpenView())
            {
                // The default validation mode throws for the unmatched RequestOpen, as Strict
                // does; only None registers the matching events and skips the rest.
                var e = Assert.Throws<PresentationException>(() => new ViewEventRegister(presenter, view).RegisterEvents());
                Assert.Equal("No target method was found for view event 'RequestOpen' in view class 'OpenView'", e.Message);
                Assert.Throws<PresentationException>(() => new ViewEventRegister(presenter, view) { ValidationMode = ValidationMode.Strict }.RegisterEvents());

                var register = new ViewEventRegister(presenter, view) { ValidationMode = ValidationMode.None };
                register.RegisterEvents();
                view.Save();
                Assert.Equal(1, presenter.Saves);
                // After UnregisterEvents, Save no longer reaches the handler, so the count stays
                // at 1.
                register.UnregisterEvents();
                view.Save();
                Assert.Equal(1, presenter.Saves);
            }
        }

        [Fact]
        public void ViewEventRaisesWithFixedSender()
        {
            var viewEvent = new ViewEvent<EventArgs>("view");
            // Raising with no subscribers must not throw.
            viewEvent.OnEvent(EventArgs.Empty);
            object sender = null;
            viewEvent.Event += (s, e) => sender = s;
            viewEvent.OnEvent(EventArgs.Empty);
            // The sender is the object given to the constructor, not whoever calls OnEvent.
            Assert.Equal("view", sender);
        }

        [Fact]
        public void PresenterBindsViewShowsSubDialogsAndDisposesOnce()
        {
            var presenter = new ItemViewPresenter();
            int closed = 0, disposed = 0;
            presenter.Closed += (s, e) => closed++;
            presenter.Disposed += (s, e) => { Assert.Same(presenter, s); disposed++; };

            // A presenter built without arguments already has its view bound, so Save counts at
            // once.
            presenter.View.Save();
            Assert.Equal(1, presenter.Saves);
            presenter.CurrentItem = "item";
            Assert.Equal("item", presenter.View.Item);

            Assert.True(presenter.Sub(new DialogPresenter(DialogResult.OK)));
            Assert.False(presenter.Sub(new DialogPresenter(DialogResult.Cancel)));

            // Closing the shown view raises the presenter's Closed once and disposes the view. A
            // later Dispose raises Disposed once with the presenter as sender and unbinds the
            // view, so the last Save is not counted.
            presenter.View.Show();
            presenter.View.Close();
            Assert.Equal(1, closed);
            Assert.True(presenter.View.IsDisposed);
            presenter.Dispose();
            Assert.Equal(1, disposed);
            presenter.View.Save();
            Assert.Equal(1, presenter.Saves);
        }
    }
}

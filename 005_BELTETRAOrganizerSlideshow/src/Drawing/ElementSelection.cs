/*
 * Tracks which canvas elements are selected and marks them with Border decorations. The main
 * element sits at index 0 of the list and gets a 3 px gold border tagged MAIN_SELECTED, while
 * elements marked as plain selected get a goldenrod border tagged SELECTED. ChangeSelection
 * replaces the selection with one element, ChangeSelectionAdditive toggles one element, and
 * ChangeSelectionRange selects the run between the main element and the clicked one in canvas
 * order. Deselect and SetMain keep the borders in line with the list whenever the main element
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class ElementSelection
    {

        /// <summary>
        /// Tags used to find and remove the two kinds of selection border.
        /// </summary>
        private const string MAIN_SELECTED = "selectedMain";
        private const string SELECTED = "selected";

        private IList<IDrawable> selectedElements;
        private ICanvas canvas;

        public ElementSelection(ICanvas canvas)
        {
            this.selectedElements = new List<IDrawable>();
            this.canvas = canvas;
        }

        public IList<IDrawable> SelectedElements
        {
            get
            {
                return selectedElements;
            }
        }

        public IDrawable MainSelectedElement
        {
            get
            {
                // Null when nothing is selected; SetMain inserts at index 0, so the newest main
                // element comes first.
                return selectedElements.FirstOrDefault();
            }
        }

        public bool Contains(IDrawable element)
        {
            return selectedElements.Contains(element);
        }

        public void Clear()
        {
            // Only empties the list; borders stay on the elements, which is why ChangeSelection
            // also removes them from the canvas.
            this.selectedElements.Clear();
        }

        public void ChangeSelectionAdditive(IDrawable element)
        {
            if (element != null)
            {
                if (Contains(element))
                {
                    // A selected element is deselected; an unselected one becomes main and the
                    // previous main is demoted to plain selected.
                    Deselect(element);
                }
                else
                {
                    SetMain(element);
                }
            }
        }

        public void ChangeSelection(IDrawable element)
        {
            Clear();
            this.canvas.RemoveDecorations<Border>(SELECTED);
            this.canvas.RemoveDecorations<Border>(MAIN_SELECTED);
            if (element != null)
            {
                SetMain(element);
            }
        }

        public void ChangeSelectionRange(IDrawable element)
        {
            if (element != null)
            {
                if (MainSelectedElement != null)
                {
                    // Positions come from canvas order, not selection order. Example: main at 2
                    // and a click on 5 clears 0-1 and 5 onward, marks 2-4, then makes 5 main. A
                    // click on 1 instead clears 0 and everything from 2 on, re-marks 2, and makes
                    // 1 main.
                    var mainPosition = canvas.IndexOf(MainSelectedElement);
                    var elementPosition = canvas.IndexOf(element);
                    for (int i = 0; i < Math.Min(mainPosition, elementPosition); i++)
                    {

                        Deselect(canvas.GetElementAt(i));
                    }
                    for (int i = Math.Max(mainPosition, elementPosition); i < canvas.ElementCount; i++)
                    {
                        Deselect(canvas.GetElementAt(i));
                    }
                    if (elementPosition > mainPosition)
                    {
                        for (int i = mainPosition; i < elementPosition; i++)
                        {
                            SetSelected(canvas.GetElementAt(i));
                        }
                    }
                    else
                    {
                        for (int i = elementPosition + 1; i <= mainPosition; i++)
                        {
                            SetSelected(canvas.GetElementAt(i));
                        }
                    }
                }
                SetMain(element);
            }
        }

        private void Deselect(IDrawable element)
        {
            // Checked before removal, because MainSelectedElement reads index 0 of the list.
            bool wasMain = element == MainSelectedElement;
            selectedElements.Remove(element);
            element.RemoveDecorations<Border>(SELECTED);
            element.RemoveDecorations<Border>(MAIN_SELECTED);
            // When the main element goes, the next one at index 0 gets the main border.
            if (wasMain && MainSelectedElement != null)
            {
                MainSelectedElement.RemoveDecorations<Border>(SELECTED);
                MainSelectedElement.AddDecoration(new Border(new Pen(Brushes.Gold, 3), -1) { Tag = MAIN_SELECTED });
            }
        }

        private void SetMain(IDrawable element)
        {
            // Every currently selected element is demoted to a plain SELECTED border before the
            // new main is put at the front.
            foreach (var item in selectedElements)
            {
                item.RemoveDecorations<Border>(MAIN_SELECTED);
                item.RemoveDecorations<Border>(SELECTED);
                item.AddDecoration(new Border(new Pen(Brushes.Goldenrod, 3), -1) { Tag = SELECTED });
            }
            element.AddDecoration(new Border(new Pen(Brushes.Gold, 3), -1) { Tag = MAIN_SELECTED });
            selectedElements.Insert(0, element);

        }

        private void SetSelected(IDrawable element)
        {
            // Elements already selected are skipped, so they never get a second border.
            if (!selectedElements.Contains(element))
            {
                selectedElements.Add(element);
                element.AddDecoration(new Border(new Pen(Brushes.Goldenrod, 3), -1) { Tag = SELECTED });
            }
        }

        internal void Remove(IDrawable element)
        {
            // An element that is not selected is ignored; a selected one loses its borders, and if
            // it was main the next element is promoted.
            if (selectedElements.Contains(element))
            {
                Deselect(element);
            }
        }
    }
}

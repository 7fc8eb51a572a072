/*
 * Wraps a drag payload in one known type so targets can find it; GetData<T> returns null when the
 * payload is not a T.
 */
using static BELTETRA.Core.Check;

namespace BELTETRA.Organizer.Core.DragDrop {
    public class DragDropContainer {
        public DragDropContainer(object data) {
            Require.IsNotNull(data, "data");
            Data = data;
        }
        public T GetData<T>() where T : class {
            return Data as T;
        }
        public bool Is<T>() where T : class {
            return Data != null && Data is T;
        }
        public object Data { get; set; }
    }
}

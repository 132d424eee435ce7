// Replacement for TextPic of the UI extensions package (UnityEngine.UI.Extensions): a Text whose
// links raise onHrefClick with the link's name; the host raises it for a click on a link.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions {
    public class TextPic : Text {
        public UnityEvent<string> onHrefClick = new UnityEvent<string>();
    }
}

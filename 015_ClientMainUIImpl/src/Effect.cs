/*
 * Defines four named effect values, numbered zero through three.
 */
using System.Windows.Forms;

namespace ClientMainUIImpl {
  public enum Effect
  {
    Appear = 0,
    /// <summary>
    /// Fade, Slide and SlideFade take 1, 2 and 3 implicitly.
    /// </summary>
    Fade,
    Slide,
    SlideFade
  }
}

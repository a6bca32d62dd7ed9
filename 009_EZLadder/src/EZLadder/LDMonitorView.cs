/*
 * Holds an unmanaged CLDMonitorView pointer that is passed to the constructor.
 */
namespace EZLadder {
  using Telvotec.Communications;

  public class LDMonitorView {
    private unsafe CLDMonitorView* pView;

    public unsafe LDMonitorView( CLDMonitorView* pView ){
      this.pView = pView;
    }
  }
}

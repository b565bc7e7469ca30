/*
 * Declares internal delegate shapes and an error record that pairs a work item with its result
 * code and folder name.
 */
using System.Windows.Forms;
using DSS.DictationLib;
using DSS.DeviceOperation;
using DSS.PlayerLib;

namespace DSS.FileOperationLib.CommandProc {
  internal delegate void DeviceButtonEventHandler( object sender, ButtonEventArgs e);
  /// <summary>
  /// Matches Form.ShowDialog(IWin32Window), so that method group can be bound to it directly.
  /// </summary>
  internal delegate DialogResult ShowDialogMethod( IWin32Window owner ); 
  internal struct ERROR_WORKITEM {
    internal WorkItemProperties item;
    internal ResultCode code;
    internal string strFolderName;
  }
}

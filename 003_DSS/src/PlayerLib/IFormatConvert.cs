/*
 * Managed converter contract that returns ResultCode values, with a ConverterStatus whose Wait,
 * Ready and Idle aliases all equal Unprocessing (0).
 */
using System;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
  public enum ConverterStatus
  {
    Unprocessing = 0,
    Wait = Unprocessing,
    Ready = Unprocessing,
    Idle = Unprocessing,
    Processing,
    Complete,
    Interruption
  }

  /// <summary>
  /// Disposable, so callers should release converters through using or Dispose.
  /// </summary>
  public interface IConverter : System.IDisposable 
  {
    ResultCode Start();
    ResultCode Start(bool sync);
    ResultCode Stop();
    ResultCode GetProgress( out int progress );
    ResultCode GetStatus( out ConverterStatus status );
  }

}

/*
 * Handles two jobs for a Player. It switches playback between the main dictation and its
 * instruction comment, and it picks speaker and microphone devices. ChangeInstructionCommentPlay
 * creates the comment's recording control the first time it is needed, using the main control's
 * audio format and password. It then points objCurrentPlayControl at the chosen control and
 * reapplies the stored speaker, volume and effect settings before notifying listeners. Device
 * lists come fresh from AudioProcWrapper on every call and are split into company and other
 * groups; the Change methods step to the next device and then call the Set method, which checks
 * the name against a new enumeration. timerPlay_Tick polls the current control for position,
 * accelerates winding and stops recording at the time limit.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

using System.Reflection;
using System.Runtime.InteropServices;

using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using DSS.FileOperationLib;
using DSS.DictationLib;
using DSS.UtilityLib;

namespace DSS.PlayerLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	public sealed partial class Player : IDisposable
	{
        /// <summary>
        /// Delegate type with a delayClose flag that returns a ResultCode.
        /// </summary>
        internal delegate ResultCode CloseDictationFunc(bool delayClose);

		/// <summary>
		/// Player List
		/// </summary>
		private static ArrayList		playerList		= new ArrayList() ;
		/// <summary>
		/// Static lock shared by every Player instance, held while SetSpeakerDevice walks
		/// playerList to push a speaker change to the other players.
		/// </summary>
		private static object			playerListLock	= new object() ;

		///********************************************
		/// <summary>
		/// Change play target between play control for main dictation and instruction comment.
		/// </summary>
		///********************************************
		public ResultCode ChangeInstructionCommentPlay( bool commentPlay )
		{
			// The switch is refused before anything is stopped or logged, so the player state is
			// left untouched on ILLEGAL_USAGE.
			if( !this.IsExecuteChangeInstructionCommentPlay() )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(commentPlay));

			// Starts as UNEXPECTED_ERROR so any exception without a more specific code reports
			// that; it becomes SUCCESS only as the last step of the try block.
			ResultCode result = ResultCode.UNEXPECTED_ERROR ;
			try
			{
				// Playback is stopped first so the control being replaced is not left running
				// while objCurrentPlayControl is reassigned.
				this.Stop() ;

				if( commentPlay )
				{
					// alternate to instruction comment
					if( objInstructionPlayControl == null )
					{
						// initialize instruction comment player
						AUDIOFORMAT format ;
						// The comment is created in the same audio format as the main dictation.
						objMainPlayControl.GetAudioFormat( out format ) ;

						PlayerFilePath tempCommentFile = new PlayerFilePath() ;
						// The comment path is derived from the main dictation's current path.
						tempCommentFile.CurrentPath  = FileUtil.GetNewInstructionCommentPath( mainFile.CurrentPath ) ;
						IRecControl objInstRec = this.NewRecControl( format, tempCommentFile.CurrentPath ) ;
						if( objInstRec != null )
						{
							// The new recording control also serves as the comment's play control;
							// it and commentFile are stored only once creation has succeeded.
							objInstructionPlayControl = (IPlayControl)objInstRec ;
							commentFile = tempCommentFile ;
							if( mainFile.CurrentPassword != null )
							{
								// Same password as main dictation
								commentFile.CurrentPassword = mainFile.CurrentPassword ;
							}
						}
						else
						{
							// The specific code is set before throwing so that the catch block
							// keeps it instead of reporting UNEXPECTED_ERROR.
							result = ResultCode.INSTRUCTION_COMMENT_NOT_FOUND ;
							throw new Exception() ;
						}
					}

					// play instruction comment
					objCurrentPlayControl = objInstructionPlayControl ;
				}
				else
				{
					// play main dictation
					objCurrentPlayControl = objMainPlayControl ;
				}

				// The two controls do not share settings, so every stored speaker and effect value
				// is applied again to whichever control has just become current.
				objCurrentPlayControl.SetSpeakerDevice( speakerName ) ;
				objCurrentPlayControl.SetVolume( speakerVolume ) ;
				objCurrentPlayControl.SetMute( speakerMute ) ;
				objCurrentPlayControl.SetSpeedControlValue( speedControlValue ) ;
				// The tone value is passed with a second argument of 100.
				objCurrentPlayControl.SetToneControlValue( toneControlValue, 100 ) ;
				objCurrentPlayControl.SetNoiseCancelValue( (int)noiseCancelerValue ) ;
				objCurrentPlayControl.SetChannelSeparatorValue( (int)channelSeparaterValue ) ;

				if( this.openMode == OpenMode.Edit || this.openMode == OpenMode.EditDirect )
				{
					// In edit modes the current control is cast to IRecControl to set the
					// microphone; if the cast fails, the exception is caught and UNEXPECTED_ERROR
					// is returned.
					IRecControl objRec = (IRecControl)objCurrentPlayControl ;
					objRec.SetMicrophoneDevice( microphoneName ) ;
				}

				// Resets both markers to int.MinValue; timerPlay_Tick treats a
				// verbalCommentPosition of 0 or more as pending work, so old positions from the
				// other target are dropped.
				erasePosition = int.MinValue ;
				verbalCommentPosition = int.MinValue ;

				// Listeners get the duration, position, index marks and verbal comments of the new
				// target, because all of these differ between the main dictation and the comment,
				// and then the switch itself.
				this.CallUpdateDuration( this.Duration ) ;
				this.CallUpdatePosition( this.Position ) ;
				this.CallUpdateIndexMark() ;
				this.CallUpdateVerbalComment() ;
				this.CallUpdateInstructionCommentPlay() ;

				result = ResultCode.SUCCESS ;

			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
				// Overwrites the result only if it had already reached SUCCESS; a code set before
				// a deliberate throw, such as INSTRUCTION_COMMENT_NOT_FOUND, is passed back
				// unchanged.
				if( result == ResultCode.SUCCESS ) result = ResultCode.UNEXPECTED_ERROR ;
			}

			// Logs the result through FailedError on both the success and the failure path.
			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Gets a value that determines whether the instruction comment is changing. 
		/// </summary>
		///********************************************
		public bool IsInstructionCommentPlay()
		{
			bool result = false ;
			try
			{
				// Comment playback is active only when a comment control exists and it is the same
				// object as the current control.
				if( objInstructionPlayControl != null &&
					objInstructionPlayControl.Equals( objCurrentPlayControl ) )
				{
					result = true ;
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}
			return result ;
		}

		///********************************************
		/// <summary>
		/// Gets a value that determines whether the instruction comment is existed. 
		/// </summary>
		///********************************************
		public bool HasInstructionComment()
		{
			bool result = false ;
			try
			{
				// A comment control with zero duration does not count, so a newly created empty
				// comment returns false.
				if( objInstructionPlayControl != null )
				{
					uint duration = 0 ;
					objInstructionPlayControl.GetDuration( out duration ) ;
					if( duration > 0 )
					{
						// have instruction comment
						result = true ;
					}
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}
			return result ;
		}

		///********************************************
		/// <summary>
		/// Delete instruction comment. and play main dictation.
		/// </summary>
		///********************************************
		public ResultCode DeleteInstructionComment()
		{
			if( !this.IsExecuteDeleteInstructionComment() )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode result = ResultCode.UNEXPECTED_ERROR ;
			try
			{
				// The state is captured before the controls are changed, because
				// IsInstructionCommentPlay returns false once objInstructionPlayControl is nulled.
				bool playerState = this.IsInstructionCommentPlay() ;
				if( this.IsInstructionCommentPlay() )
				{
					// play main dictation
					objCurrentPlayControl = objMainPlayControl ;
				}

				// delete instruction comment
				if( objInstructionPlayControl != null )
				{
					// The comment control is released as a COM object only when it is one; setting
					// the field to null is what makes the next comment switch create a fresh
					// control.
					if (Marshal.IsComObject(objInstructionPlayControl)) Marshal.ReleaseComObject( objInstructionPlayControl ) ;
					objInstructionPlayControl = null ;
				}
				// The instruction comment history is cleared together with the control.
				icHistory.Clear() ;

				// The comment file is deleted from disk and unlinked from the dictation only in
				// EditDirect mode; in other modes commentFile is kept.
				if( this.openMode == OpenMode.EditDirect )
				{
					if( commentFile.CurrentPath != null )
					{
						// delete instruction comment file
						DeleteFile( commentFile.CurrentPath ) ;
					}
					commentFile = null ;

					// without managing Dictation received by Thumbnail
					if( FileOperation.Instance != null )
					{
						FileOperation.Instance.RemoveAssociateInstructionComment(objOpenDictation);
					}
				}

				if( playerState )
				{
					// If the comment was playing, switching back to comment play goes through the
					// creation path again, so the player ends up on a new, empty comment control.
					result = ChangeInstructionCommentPlay( playerState ) ;
				}
				else
				{
					result = ResultCode.SUCCESS ;
				}

			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			return result ;
		}

		///********************************************
		/// <summary>
		/// Gets the number of the speaker devices.
		/// </summary>
		///********************************************
		public int GetAllSpeakerDeviceCount()
		{
			return speakerDeviceCount ;
		}

		///********************************************
		/// <summary>
		/// Gets the speaker devices.
		/// </summary>
		///********************************************
		public ResultCode GetSpeakerDevices( out string[] devices , DeviceType type )
		{
			// devices is never null for callers: it stays an empty array on every failure path.
			devices = new string[0] ;

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(type));

			// Stays SPEAKER_DEVICE_NOT_FOUND when no enumerated device matches the requested type.
			ResultCode result = ResultCode.SPEAKER_DEVICE_NOT_FOUND ;
			try
			{
				IEnumSpeakerDevice objIESD = AudioProcWrapper.GetEnumSpeakerDevice() ;
				if( objIESD != null )
				{
					StringCollection speakerDevices = new StringCollection() ;

					int count = objIESD.GetCount() ;
					for( int i = 0 ; i < count ; ++i )
					{
						string deviceName ;
						objIESD.GetDeviceName( i, out deviceName ) ;

						// Each name is put into the company group or the other group;
						// DeviceType.All accepts both.
						bool isCompanyDevice = AudioUtilities.IsCompanyDevice( deviceName ) ;
						if( type == DeviceType.All ||
							( type == DeviceType.Company && isCompanyDevice == true ) ||
							( type == DeviceType.Other && isCompanyDevice == false ) )
						{
							speakerDevices.Add( deviceName ) ;
						}
					}

					if( speakerDevices.Count > 0 )
					{
						devices = new string[speakerDevices.Count] ;
						speakerDevices.CopyTo( devices, 0 ) ;

						result = ResultCode.SUCCESS ;
					}

					// Stores the total count of every enumerated device, not the filtered count,
					// so GetAllSpeakerDeviceCount is unaffected by the type filter.
					speakerDeviceCount = count ;

					if (Marshal.IsComObject(objIESD)) Marshal.ReleaseComObject( objIESD );
				}
				else
				{
					// A null enumerator is reported as a device error rather than as "not found".
					result = ResultCode.UNEXPECATED_DEVICE_ERROR ;
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Sets the speaker devices.
		/// </summary>
		///********************************************
		public ResultCode SetSpeakerDevice( string deviceName )
		{
			if( deviceName == null )
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.INVALID_PARAMETER.ToString());
				return ResultCode.INVALID_PARAMETER ;
			}

			if( !this.IsExecuteSetSpeakerDevice() )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(deviceName));

			ResultCode result = ResultCode.SPEAKER_DEVICE_NOT_FOUND ;
			try
			{
				// List of the speaker devices
				string[] enumDevices = new string[0];
				// The name is checked against a fresh list of all devices, so a name that is no
				// longer attached fails with SPEAKER_DEVICE_NOT_FOUND.
				this.GetSpeakerDevices( out enumDevices, DeviceType.All ) ;

				// search deviceName
				if( Array.IndexOf( enumDevices, deviceName ) >= 0 )
				{
					// Before a dictation is active, the name is only stored;
					// ChangeInstructionCommentPlay applies speakerName to the control later.
					if( this.openMode == OpenMode.NotOpened ||
						this.openMode == OpenMode.Prepare )
					{
						this.speakerName = deviceName;
						result = ResultCode.SUCCESS ;
					}
					else
					{
						// A negative return from the control counts as failure, and speakerName is
						// then left unchanged.
						if( objCurrentPlayControl.SetSpeakerDevice( deviceName ) >= 0 )
						{
							this.speakerName = deviceName;
							result = ResultCode.SUCCESS;
						}
						else
						{
							result = ResultCode.UNEXPECATED_DEVICE_ERROR ;
						}
					}

					if( result == ResultCode.SUCCESS )
					{
                        // A successful choice is also written to the shared speaker setting.
                        DSS.UtilityLib.SpeakerSetting.SpeakerName = deviceName;
						PlayerLog.Info(MethodBase.GetCurrentMethod(), "Selected Speaker : {0}", deviceName);
					}

					// synchronize other players
					if( result == ResultCode.SUCCESS &&
						this.SpeakerSynchronize )
					{
						// Other players receive the change only when both this player and that
						// player have SpeakerSynchronize set; this player is skipped by the Equals
						// check.
						lock(playerListLock)
						{
							for( int i = 0 ; i < playerList.Count ; ++i )
							{
								if( !playerList[i].Equals( this ) )
								{
									Player player = (Player)playerList[i];
									if( player.SpeakerSynchronize )
									{
										player.SyncSpeakerDevice( deviceName ) ;
									}
								}
							}
						}
					}
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Change the speaker devices.
		/// </summary>
		///********************************************
		public ResultCode ChangeSpeakerDevice( DeviceType type )
		{
			if( !this.IsExecuteSetSpeakerDevice() )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(type));

			string[] company = new string[0];
			string[] other = new string[0];
			string[] list = new string[0];
			string changeDevice = null ;

			DeviceType fixed_type = DeviceType.All ;
			int findIndex = -1 ;
			int findIndex2 = -1 ;
			int changeIndex = -1 ;

			ResultCode result = ResultCode.UNEXPECTED_ERROR ;

			try
			{
				// List of the speaker devices
				this.GetSpeakerDevices( out company, DeviceType.Company ) ;
				this.GetSpeakerDevices( out other, DeviceType.Other ) ;

				// list holds the company devices first and the other devices after them, so an
				// index into other is offset by company.Length in list.
				if( ( company.Length + other.Length ) > 0 )
				{
					list = new string[( company.Length + other.Length )] ;
					company.CopyTo( list, 0 ) ;
					other.CopyTo( list, company.Length ) ;
				}

				// Finds where the current speaker sits; findIndex2 is searched only when the name
				// is not in company, so otherwise it stays -1.
				findIndex = Array.IndexOf( company, speakerName ) ;
				if( findIndex >= 0 )
				{
					fixed_type = DeviceType.Company ;
					changeIndex = findIndex ;
				}
				else
				{
					findIndex2 = Array.IndexOf( other, speakerName ) ;
					if( findIndex2 >= 0 )
					{
						fixed_type = DeviceType.Other ;
						changeIndex = findIndex2 + company.Length ;
					}
				}

				// With no current device found, DeviceType.All selects nothing and the result
				// stays UNEXPECTED_ERROR.
				if( fixed_type == DeviceType.All )
				{
					// speaker device not found for current microphone device setting
					if( type == DeviceType.Other && other.Length > 0 )
					{
						changeDevice = other[0];
					}
					else if( type == DeviceType.Company && company.Length > 0 )
					{
						changeDevice = company[0];
					}
				}
				else
				{
					// The selection moves to the next device and wraps to the first. For example,
					// with company [A,B] and other [C]: current B with All gives changeIndex 1,
					// then 2, which selects C. Current C gives 3, which is past the end, so A is
					// selected.
					if( type == DeviceType.All && list.Length > 0 )
					{
						changeDevice = list[0];
						++changeIndex;
						if( changeIndex < list.Length )
						{
							changeDevice = list[changeIndex];
						}
					}
					else if( type == DeviceType.Company && company.Length > 0 )
					{
						changeDevice = company[0];
						// If the current device is in other, findIndex is -1 and becomes 0, so the
						// first company device is selected.
						++findIndex;
						if( findIndex < company.Length )
						{
							changeDevice = company[findIndex];
						}
					}
					else if( type == DeviceType.Other && other.Length > 0 )
					{
						changeDevice = other[0];
						// If the current device is in company, findIndex2 was never searched and
						// stays -1, so it becomes 0 and the first other device is selected.
						++findIndex2;
						if( findIndex2 < other.Length )
						{
							changeDevice = other[findIndex2];
						}
					}
				}

				if( changeDevice != null )
				{
					// The chosen device goes through SetSpeakerDevice, which checks it again and
					// propagates it to the synchronized players.
					result = this.SetSpeakerDevice( changeDevice ) ;
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Gets the number of the microphone devices.
		/// </summary>
		///********************************************
		public int GetAllMicrophoneDeviceCount()
		{
			return microphoneDeviceCount ;
		}

		///********************************************
		/// <summary>
		/// Gets the microphone devices.
		/// </summary>
		///********************************************
		public ResultCode GetMicrophoneDevices( out string[] devices , DeviceType type )
		{
			// As with speakers, devices is always a non-null array, and the count stored below
			// covers every enumerated device.
			devices = new string[0] ;

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(type));

			ResultCode result = ResultCode.MICROPHONE_DEVICE_NOT_FOUND ;
			try
			{
				IEnumMicrophoneDevice objIEMD = AudioProcWrapper.GetEnumMicrophoneDevice() ;
				if( objIEMD != null )
				{
					StringCollection microphoneDevices = new StringCollection() ;

					int count = objIEMD.GetCount() ;
					for( int i = 0 ; i < count ; ++i )
					{
						string deviceName ;
						objIEMD.GetDeviceName( i, out deviceName ) ;

						bool isCompanyDevice = AudioUtilities.IsCompanyDevice( deviceName ) ;
						if( type == DeviceType.All ||
							( type == DeviceType.Company && isCompanyDevice == true ) ||
							( type == DeviceType.Other && isCompanyDevice == false ) )
						{
							microphoneDevices.Add( deviceName ) ;
						}
					}

					if( microphoneDevices.Count > 0 )
					{
						devices = new string[microphoneDevices.Count] ;
						microphoneDevices.CopyTo( devices, 0 ) ;

						result = ResultCode.SUCCESS ;
					}

					microphoneDeviceCount = count ;

					if (Marshal.IsComObject(objIEMD)) Marshal.ReleaseComObject(objIEMD) ;
				}
				else
				{
					result = ResultCode.UNEXPECATED_DEVICE_ERROR ;
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Sets the microphone devices.
		/// </summary>
		///********************************************
		public ResultCode SetMicrophoneDevice( string deviceName )
		{
			if( deviceName == null )
			{
				PlayerLog.Error(MethodBase.GetCurrentMethod(), ResultCode.INVALID_PARAMETER.ToString());
				return ResultCode.INVALID_PARAMETER ;
			}

			if( !this.IsExecuteSetMicrophoneDevice() )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(deviceName));

			ResultCode result = ResultCode.MICROPHONE_DEVICE_NOT_FOUND ;
			try
			{
				// List of the microphone devices
				string[] enumDevices = new string[0];
				// The result is taken from the enumeration call, so when the name is not in the
				// list the returned code is whatever that call produced.
				result = this.GetMicrophoneDevices( out enumDevices, DeviceType.All ) ;

				// search deviceName
				if( Array.IndexOf( enumDevices, deviceName ) >= 0 )
				{
					// In edit modes the current control is used as a recorder and gets the device
					// immediately; in other modes only the name is stored.
					if( openMode == OpenMode.Edit ||
						openMode == OpenMode.EditDirect )
					{
						IRecControl recControl = (IRecControl)objCurrentPlayControl ;
						if( recControl.SetMicrophoneDevice( deviceName ) >= 0 )
						{
							// The microphone sensitivity is set again after the device changes,
							// and before microphoneName is updated.
							this.SetMicrophoneSense() ;
							this.microphoneName = deviceName ;
							result = ResultCode.SUCCESS ;
						}
						else
						{
							result = ResultCode.UNEXPECATED_DEVICE_ERROR ;
						}
					}
					else
					{
						this.microphoneName = deviceName ;
						result = ResultCode.SUCCESS ;
					}
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Change the microphone devices.
		/// </summary>
		///********************************************
		public ResultCode ChangeMicrophoneDevice( DeviceType type, bool userSpecified )
		{
			if( !this.IsExecuteSetMicrophoneDevice() )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args(type));

			ResultCode result = ResultCode.UNEXPECTED_ERROR ;
			try
			{
				string[] company = new string[0] ;
				string[] other = new string[0] ;
				string[] list = new string[0] ;

				string changeDevice = null ;

				// List of the microphone devices
				this.GetMicrophoneDevices( out company, DeviceType.Company ) ;
				this.GetMicrophoneDevices( out other, DeviceType.Other ) ;

				if( ( company.Length + other.Length ) > 0 )
				{
					list = new string[( company.Length + other.Length )] ;
					company.CopyTo( list, 0 ) ;
					other.CopyTo( list, company.Length ) ;
				}

				DeviceType fixed_type = DeviceType.All ;
				int findIndex = -1 ;
				int findIndex2 = -1 ;
				int changeIndex = -1 ;

				// Uses the same stepping as ChangeSpeakerDevice: step forward within the requested
				// group, or through the combined list for All, wrapping to the first device.
				findIndex = Array.IndexOf( company, microphoneName ) ;
				if( findIndex >= 0 )
				{
					fixed_type = DeviceType.Company ;
					changeIndex = findIndex ;
				}
				else
				{
					findIndex2 = Array.IndexOf( other, microphoneName ) ;
					if( findIndex2 >= 0 )
					{
						fixed_type = DeviceType.Other ;
						changeIndex = findIndex2 + company.Length ;
					}
				}

				if( fixed_type == DeviceType.All )
				{
					// microphone device not found
					if( type == DeviceType.Other && other.Length > 0 )
					{
						changeDevice = other[0];
					}
					else if( type == DeviceType.Company && company.Length > 0 )
					{
						changeDevice = company[0];
					}
				}
				else
				{
					if( type == DeviceType.All && list.Length > 0 )
					{
						changeDevice = list[0] ;
						++changeIndex;
						if( changeIndex < list.Length )
						{
							changeDevice = list[changeIndex] ;
						}
					}
					else if( type == DeviceType.Company && company.Length > 0 )
					{
						changeDevice = company[0] ;
						++findIndex ;
						if( findIndex < company.Length )
						{
							changeDevice = company[findIndex] ;
						}
					}
					else if( type == DeviceType.Other && other.Length > 0 )
					{
						changeDevice = other[0] ;
						++findIndex2 ;
						if( findIndex2 < other.Length )
						{
							changeDevice = other[findIndex2] ;
						}
					}
				}

				if( changeDevice != null )
				{
					result = this.SetMicrophoneDevice( changeDevice ) ;
				}

				// save UserSpecified
				if( userSpecified )
				{
					DeviceType userSpecifiedType = type ;
					// For DeviceType.All, the saved type is taken from the group the chosen device
					// belongs to. With All and no device chosen it stays All and falls through to
					// Mic_Device.
					if( userSpecifiedType == DeviceType.All &&
						changeDevice != null )
					{
						int findIndexOther = Array.IndexOf( other, changeDevice ) ;
						if( findIndexOther >= 0 )
						{
							userSpecifiedType = DeviceType.Other ;
						}
						else
						{
							userSpecifiedType = DeviceType.Company ;
						}
					}

					// valid MicrophoneType, MicrophoneName
					if( userSpecifiedType == DeviceType.Other )
					{
                        MicrophoneSetting.MicrophoneType = MicrophoneSetting.MicType.Mic_PC;
						if( changeDevice != null )
						{
                            // A microphone name is saved only for the other type; the company type
                            // saves only the type.
                            MicrophoneSetting.MicrophoneName = changeDevice;
						}
					}
					else
					{
                        MicrophoneSetting.MicrophoneType = MicrophoneSetting.MicType.Mic_Device;
					}
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Saves the play position in database.
		/// </summary>
		///********************************************
		public ResultCode SavePlayPosition()
		{
			// Only the NotOpened state is refused here; the other open modes are allowed.
			if( this.openMode == OpenMode.NotOpened )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode result = ResultCode.UNEXPECTED_ERROR ;
			try
			{
				// Without an open dictation or a FileOperation instance, nothing is saved and
				// UNEXPECTED_ERROR is returned.
				if( objOpenDictation != null &&
					FileOperation.Instance != null )
				{
					CommandSpecification cmdSpec ;

					// Stores the current Position as the dictation's playback position; the
					// returned cmdSpec is not used.
					result = FileOperation.Instance.ChangeDictationPlaybackPosition( this.objOpenDictation, this.Position, out cmdSpec ) ;
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		///********************************************
		/// <summary>
		/// Restores the play position in database.
		/// </summary>
		///********************************************
		public ResultCode RestorePlayPosition()
		{
			if( this.openMode == OpenMode.NotOpened )
			{
				PlayerLog.Warn(MethodBase.GetCurrentMethod(), ResultCode.ILLEGAL_USAGE.ToString());
				return ResultCode.ILLEGAL_USAGE ;
			}

			PlayerLog.Info(MethodBase.GetCurrentMethod(), PlayerLog.Args());

			ResultCode result = ResultCode.UNEXPECTED_ERROR ;
			try
			{
				if( objOpenDictation != null )
				{
					int currentPos = this.Position ;
					// The position is set and listeners are notified only when the stored value
					// differs, which avoids a redundant position update.
					if( currentPos != this.objOpenDictation.PlaybackPosition )
					{
						this.Position = this.objOpenDictation.PlaybackPosition ;
						this.CallUpdatePosition( this.Position ) ;
					}
					result = ResultCode.SUCCESS ;
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}

			PlayerLog.FailedError( result, MethodBase.GetCurrentMethod(), result.ToString());
			return result ;
		}

		#region private method
		///********************************************
		/// <summary>
		/// Timer event timer for movement position and level
		/// </summary>
		///********************************************
		private void timerPlay_Tick( object sender, EventArgs args )
		{
			try
			{
				if( objCurrentPlayControl != null )
				{
					uint position = 0 ;
					int duration = this.Duration ;
					// While recording, duration is pushed to listeners only when it changes, and
					// position is stored in recordingInfo.
					if( playerState == PlayerState.Rec )
					{
						if( duration != recordingInfo.CurrentDuration )
						{
							recordingInfo.CurrentDuration = duration ;
							this.CallUpdateDuration( duration ) ;
						}
						objCurrentPlayControl.GetPosition( out position ) ;
						recordingInfo.CurrentPosition = (int)position ;

						// Recording stops once the duration reaches MaxRecordingTime; the index
						// mark and verbal comment updates are skipped on that tick.
						if( duration >= MaxRecordingTime )
						{
						    this.Stop();
						}
						else
						{
							if( recordingInfo.IsChangedIndexMark() )
							{
								this.CallUpdateIndexMark() ;
							}
							// A verbalCommentPosition of 0 or more forces an update on every tick;
							// int.MinValue means none is pending.
							if( verbalCommentPosition >= 0 ||
								recordingInfo.IsChangedVerbalComment() )
							{
								this.CallUpdateVerbalComment() ;
							}
						}
					}
					else if( playerState == PlayerState.REW ||
							 playerState == PlayerState.FF ||
							 playerState == PlayerState.REV || 
							 playerState == PlayerState.CUE ) 
					{
						// acceleration
						TimeSpan timeSpan = DateTime.Now - seekStartTime ;
						// The seek speed steps up with the time since seekStartTime, checking the
						// longest threshold first. For example, with level seconds of 1, 2 and 3,
						// a seek running 2.5 seconds uses Level3Rate.
						double newSpeed = this.WindingSpeed.Level1Rate ;
						if( timeSpan.TotalSeconds >= this.WindingSpeed.Level3second )
						{
							newSpeed = this.WindingSpeed.Level4Rate ;
						}
						else if( timeSpan.TotalSeconds >= this.WindingSpeed.Level2second )
						{
							newSpeed = this.WindingSpeed.Level3Rate ;
						}
						else if( timeSpan.TotalSeconds >= this.WindingSpeed.Level1second )
						{
							newSpeed = this.WindingSpeed.Level2Rate ;
						}

						// The control is called only when the rate level changes, not on every
						// tick.
						if( newSpeed != seekSpeed )
						{
							objCurrentPlayControl.SetSeekSpeed( newSpeed ) ;
							seekSpeed = newSpeed ;
						}

						// In the file with index the new position is taken from the play control.
						objCurrentPlayControl.GetPosition( out position ) ;
					}
					else
					{
						objCurrentPlayControl.GetPosition( out position ) ;
					}
						
					// The reported position is capped at the duration, so listeners never see a
					// position past the end.
					CallUpdatePosition( Math.Min((long)position, duration) ) ;
					// The level is updated on every tick in every state, after the position.
					CallUpdateLevel( false ) ;
				}
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}
		}

		///********************************************
		/// <summary>
		/// Timer event to open the dictation
		/// </summary>
		///********************************************
		private void timerOpen_Tick( object sender, EventArgs e )
		{
			// The timer disables itself first, so the open runs once per enabling even if
			// OpenProcess takes longer than the interval.
			timerOpen.Enabled = false ;
			ResultCode result = this.OpenProcess( false ) ;
			if( result != ResultCode.SUCCESS )
			{
				// Only a failed open triggers the state update here, so listeners learn that the
				// open did not succeed.
				CallUpdateState();
			}
		}

		///	<summary>
		///	Required method for Designer support - do not modify
		///	the contents of this method with the code editor.
		///	</summary>
		private void InitializeComponent()
		{
			try
			{
				this.components = new System.ComponentModel.Container();

				//  Position polling timer
				this.timerPlay = new System.Windows.Forms.Timer(this.components);
				this.timerPlay.Interval = 50 ;
				this.timerPlay.Tick += new System.EventHandler( this.timerPlay_Tick );

				// Timer for open process
				this.timerOpen = new System.Windows.Forms.Timer(this.components);
				this.timerOpen.Interval = 700 ;
				this.timerOpen.Tick += new System.EventHandler( this.timerOpen_Tick );

				this.invokeControl = new System.Windows.Forms.Control();
				this.invokeControl.CreateControl() ;
			}
			catch( Exception ex )
			{
				PlayerLog.Error( MethodBase.GetCurrentMethod() , string.Empty, ex ) ;
			}
		}
		#endregion
	}
}

/*
 * Switches the LED of an audio device on a background thread. Lighting and LightOff store a
 * request in the shared ledSetting under lockSetting and then start a new thread running
 * LedLightingProc; LightRelease runs that same procedure on the calling thread. A request holds a
 * device name, a microphone-or-speaker flag and a condition. LedLightingProc takes the newest
 * request, marks it consumed by nulling its DeviceName, and compares it under lockThread with the
 * device last lit (lightingDevice). It then changes that device's condition, switches it off, or
 * moves the light to another device. Quick successive requests collapse into one, and workers that
 * run later find DeviceName null and do nothing.
 */
using System;
using System.Threading;

using DSS.DeviceOperation;

namespace DSS.PlayerLib
{
    using ResultCode = DSS.FileOperationLib.ResultCode;
    /// <summary>LED点灯処理</summary>
    internal class LedLighting
    {
        /// <summary>
        /// Private constructor; every member is static, so the class is never instantiated.
        /// </summary>
        private LedLighting()
        {
        }

        /// <summary>
        /// Validates the request, stores it as pending and returns OK at once; the device call
        /// happens later on another thread, so the return value does not say whether the device
        /// accepted the condition.
        /// </summary>
        public static ResultCode Lighting(string deviceName, bool microphone, LEDSwitchCondition condition)
        {
            if (deviceName == null) return (ResultCode)ErrorCode.DSS_ERR_INVALID_ARGUMENT;
            if (condition == LEDSwitchCondition.UNKNOWN) return (ResultCode)ErrorCode.DSS_ERR_INVALID_PROPERTY_VALUE;

            // Names rejected by AudioUtilities.IsCompanyDevice return AP_ERR_NOSUPPORT_DEV before
            // the pending request is touched.
            if (! AudioUtilities.IsCompanyDevice(deviceName))
            {
                return (ResultCode)ErrorCode.AP_ERR_NOSUPPORT_DEV;
            }

            // Overwrites any request no worker has taken yet; only the last one written before a
            // worker reads it is applied.
            lock (lockSetting) {
                ledSetting.DeviceName = deviceName;
                ledSetting.Microphone = microphone;
                ledSetting.Condition = condition;
            }

            // One thread per call; the workers queue on lockThread, so they run one at a time but
            // not necessarily in start order.
            System.Threading.Thread newThread = new System.Threading.Thread(new System.Threading.ThreadStart(LedLightingProc));
            newThread.Name = "LedLighting - LedLightingProc";
            newThread.Start();
            return (ResultCode)ErrorCode.OK;
        }

        /// <summary>
        /// An empty DeviceName tells LedLightingProc to act on the lit device without searching the
        /// device list, and NONE switches it off.
        /// </summary>
        public static ResultCode LightOff()
        {
            lock (lockSetting) {
                ledSetting.DeviceName = String.Empty;
                ledSetting.Microphone = false;
                ledSetting.Condition = LEDSwitchCondition.NONE;
            }

            System.Threading.Thread newThread = new System.Threading.Thread(new System.Threading.ThreadStart(LedLightingProc));
            newThread.Name = "LedLighting - LedLightingProc(Off)";
            newThread.Start();

            return (ResultCode)ErrorCode.OK;
        }

        /// <summary>
        /// Same request as LightOff but handled on the caller's thread, so the attempt has finished
        /// when this returns; lock is re-entrant, so LedLightingProc taking lockThread again inside
        /// does not block.
        /// </summary>
        public static ResultCode LightRelease()
        {
            lock (lockSetting) {
                ledSetting.DeviceName = String.Empty;
                ledSetting.Microphone = false;
                ledSetting.Condition = LEDSwitchCondition.NONE;
            }

            lock (lockThread) {
                LedLightingProc ();
            }

            return ((ResultCode)ErrorCode.OK);
        }

        /// <summary>
        /// Applies the newest pending request. lightingDevice is cleared first and set again only
        /// when the same device is kept or a device call succeeds, so lightingDevice is left null
        /// when no device was switched on or kept. currentCondition is what the device was last set
        /// to and is compared with the request to skip repeated calls.
        /// </summary>
        private static void LedLightingProc()
        {
            LedSetting worker;
            Device curDev;
            Device newDev;

            // In this class lockSetting is only ever taken inside lockThread, never the other way
            // round.
            lock (lockThread) {
                lock (lockSetting) {
                    // LedSetting is a struct, so worker is a copy; nulling the shared DeviceName
                    // marks the request consumed without touching the copy.
                    worker = ledSetting;
                    ledSetting.DeviceName = null;
                }

                if (worker.DeviceName != null)
                {
                    curDev = lightingDevice;
                    newDev = null;
                    lightingDevice = null;

                    // Empty name, from LightOff or LightRelease: the lit device is sent the
                    // condition, and if nothing is lit or the call fails, currentCondition falls
                    // back to NONE below.
                    if (worker.DeviceName.Length == 0) {
                        if (curDev != null) {
                            using (AutoCriticalSection acs = new AutoCriticalSection (curDev,  DeviceObjectKind.AUDIO)) {
                                if (acs.IsEnable()) {
                                    if (curDev.audioDev != null && (ResultCode)curDev.audioDev.SetLEDSwitchCondition(worker.Condition) == (ResultCode)ErrorCode.OK) {
                                        if (worker.Condition != LEDSwitchCondition.NONE) {
                                            lightingDevice = curDev;
                                        }
                                        currentCondition = worker.Condition;
                                    }
                                }
                            }
                        }
                        if (lightingDevice == null) /* SpreedするとLightingDeviceがnullになるので */ {
                            currentCondition = LEDSwitchCondition.NONE;
                        }
                    }
                    else if ((curDev != null) || (worker.Condition != LEDSwitchCondition.NONE)) {
                        try {
                            Device[] devices;
                            // With no controller the list is empty, newDev stays null, and only
                            // the old device is switched off.
                            DeviceController controller = DeviceController.GetInstance();
                            if (controller != null) {
                                controller.GetDeviceList(out devices);
                            }
                            else {
                                devices = new Device[0];
                            }

                            for (int i = 0; i < devices.Length; i ++) {
                                using (AutoCriticalSection acs = new AutoCriticalSection(devices[i])) {
                                    if (acs.IsEnable()) {
                                        // Starts as a failure so a device matches only when its
                                        // name query itself returns OK.
                                        ResultCode ret = unchecked((ResultCode)ErrorCode.AP_ERR_OPERATION_FAILED);
                                        string devName;
                                        if (worker.Microphone) {
                                            ret = (ResultCode)devices[i].GetMicrophone(out devName);
                                        }
                                        else {
                                            ret = (ResultCode)devices[i].GetSpeaker(out devName);
                                        }
                                        // The first device whose microphone or speaker name is
                                        // exactly equal (case-sensitive) to the request is chosen.
                                        if ((ret == (ResultCode)ErrorCode.OK) && (devName != null) && (devName == worker.DeviceName)) {
                                            newDev = devices[i];
                                            break;
                                        }
                                    }
                                }
                            }

                            bool devChange = false;
                            using (AutoCriticalSection acs = new AutoCriticalSection(curDev)) {
                                if (acs.IsEnable()) {
                                    devChange = curDev.Equals(newDev);
                                }
                            }
                            // Same device as before: the device is called only if the condition
                            // differs from currentCondition; asking the same condition twice just
                            // restores lightingDevice.
                            if ((curDev != null) && (newDev != null) && (devChange != false)) {
                                if (worker.Condition != currentCondition) {
                                    using (AutoCriticalSection acs = new AutoCriticalSection(newDev, DeviceObjectKind.AUDIO)) {
                                        if (acs.IsEnable()) {
                                            if ((newDev.audioDev != null) && ((ResultCode)newDev.audioDev.SetLEDSwitchCondition(worker.Condition) == (ResultCode)ErrorCode.OK)) {
                                                {
                                                    if (worker.Condition != LEDSwitchCondition.NONE) {
                                                        lightingDevice = newDev;
                                                    }
                                                    currentCondition = worker.Condition;
                                                }
                                            }
                                            else {
                                                // A failed call leaves lightingDevice null and
                                                // records NONE.
                                                currentCondition = LEDSwitchCondition.NONE;
                                            }
                                        }
                                    }
                                }
                                else {
                                    lightingDevice = newDev;
                                }
                            }
                            else {
                                // Different device or none found: the old one is switched off
                                // first, then the new one is lit, and currentCondition changes
                                // only if that call succeeds.
                                if (curDev != null && curDev.audioDev != null) {
                                    using (AutoCriticalSection acs = new AutoCriticalSection(curDev, DeviceObjectKind.AUDIO)) {
                                        if (acs.IsEnable()) {
                                            curDev.audioDev.SetLEDSwitchCondition(LEDSwitchCondition.NONE);
                                        }
                                    }
                                }
                                if (newDev != null && newDev.audioDev != null) {
                                    using (AutoCriticalSection acs = new AutoCriticalSection(newDev, DeviceObjectKind.AUDIO)) {
                                        if (acs.IsEnable()) {
                                            if ((ResultCode)newDev.audioDev.SetLEDSwitchCondition(worker.Condition) == (ResultCode)ErrorCode.OK) {
                                                lightingDevice = newDev;
                                                currentCondition = worker.Condition;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception) {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Device last switched on and the condition last applied; only LedLightingProc reads or
        /// writes them, always under lockThread.
        /// </summary>
        private static Device lightingDevice = null;
        private static LEDSwitchCondition currentCondition = LEDSwitchCondition.NONE;

        /// <summary>
        /// Pending request: a null DeviceName means none is waiting, an empty one means act on the
        /// lit device. The default value has a null name, so nothing is pending at start.
        /// </summary>
        private struct LedSetting
        {
            private string deviceName;
            public string DeviceName {
                get { return deviceName; }
                set { deviceName = value; }
            }
            private bool microphone;
            public bool Microphone {
                get { return microphone; }
                set { microphone = value; }
            }
            private LEDSwitchCondition condition;
            public LEDSwitchCondition Condition {
                get { return condition; }
                set { condition = value; }
            }
        }
        private static LedSetting ledSetting = new LedSetting();

        /// <summary>
        /// lockThread serialises runs of LedLightingProc; lockSetting guards ledSetting between
        /// callers and workers.
        /// </summary>
        private static object lockThread = new object();
        private static object lockSetting = new object();
    }
}

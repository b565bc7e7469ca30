/*
 * Finds an install folder in the local-machine registry and starts one of two executables from it.
 * The Path value is read from the first key, falling back to the second key when it is absent or
 * empty. With no arguments it starts the normal executable; with the training switch as its first
 * argument it starts the training executable and passes that switch on. It exits silently if no
 * path is found, the first argument is anything else, or the executable file is missing.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;


namespace TpstWnd
{
    static class Program
    {
        const string cProRegPath="SOFTWARE\\Minoza\\DSSPlayerPro\\Transcription Module\\Install";
	    const string cStandardPath="SOFTWARE\\Minoza\\DSSPlayerStandard\\Transcription Module\\Install";
        const string cAppName="TranscriptionModule.exe";
        const string cTrainingAppName="DictWnd.exe";
        const string cTrainingCommand=" -DNSTraining";
        const string cPath="Path";

      
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>

       [STAThread]
        static void Main()
        {
            string openPath="";
           
            // The key is opened read-only, and a missing key returns null, so the value lookup is
            // skipped.
            RegistryKey gKey =Registry.LocalMachine.OpenSubKey(cProRegPath,false);
            if(gKey!=null){
                openPath=(String)gKey.GetValue(cPath);
            
            }
            // A key that exists but has no Path value also gives null, which triggers the
            // fallback.
            if(openPath==null || openPath == ""){
                    RegistryKey gStandardKey=Registry.LocalMachine.OpenSubKey(cStandardPath,false);
                    if(gStandardKey!=null){
                        openPath=(String)gStandardKey.GetValue(cPath);
                    }
                    if(openPath==null || openPath==""){
                        return;
                    }
           }
           
           bool gTrainingFlag=false;
           string appName="";
           string [] gArgs=Environment.GetCommandLineArgs();
           if(gArgs.Length>1){
                // Any other first argument aborts the launch, and arguments after the first are
                // ignored.
                if(gArgs[1]!="-DNSTraining"){
                    return;
                }
                appName=cTrainingAppName;
                gTrainingFlag=true;

           }else{
                appName=cAppName;

           }
           ProcessStartInfo gInfo= new  ProcessStartInfo(Path.Combine(openPath,appName));
           if(!File.Exists(gInfo.FileName)){
                return;
           }
           
           if(gTrainingFlag){
                gInfo.Arguments=cTrainingCommand;
           }
           
           Process.Start(gInfo);
       
        }
    }
}

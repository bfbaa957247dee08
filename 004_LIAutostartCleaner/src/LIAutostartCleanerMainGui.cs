/*
 * Starts the Windows Forms UI with visual styles enabled. With no arguments it opens the
 * interactive form titled with the application name. With any argument it uses the unattended
 * constructor, which receives false only when the first argument is exactly "false" and true
 * otherwise.
 */
using System;
using System.Windows.Forms;

namespace LIAutostartCleaner{
	static class LIAutostartCleanerMainGui {
		
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args){
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            if(args.Length > 0){
            	// ignore registry values
            	if("false".Equals(args[0])){
            		Application.Run(new LIAutostartCleanerMainGuiForm(" ", false));
            	}else{
            		Application.Run(new LIAutostartCleanerMainGuiForm(" ", true));
            	}
            }else{
            	Application.Run(new LIAutostartCleanerMainGuiForm("LI Autostart Cleaner"));
            }
		}
	}
}

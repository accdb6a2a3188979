/*
 * Starts an external viewer from the program folder, passing the page path and, when one is given,
 * the output folder as arguments.
 */
using System.Diagnostics;
using System.Threading;
 internal sealed class ViewerLauncher {
   private ViewerLauncher() {
   }
   public static void LaunchViewer(string pagePath, string outputFolder) {
     string programFolder = CharClassifier.GetProgramFolder();
     string viewerPath = programFolder + ResourceText.bxq(29062);
     Process process = new Process();
     try {
       try {
         string arguments = ResourceText.bxq(29107) + pagePath + ResourceText.bxq(29107);
         // A blank or whitespace-only folder is left out entirely.
         if (string.IsNullOrWhiteSpace(outputFolder) == false) {
           arguments = arguments + ResourceText.bxq(29105) + outputFolder + ResourceText.bxq(29107);
         }
         process.StartInfo.FileName = viewerPath;
         process.StartInfo.UseShellExecute = true;
         process.StartInfo.Arguments = arguments;
         process.Start();
       } catch (ThreadAbortException) {
       }
     } finally {
       if ((process != null)) {
         // Close frees the Process object's handle without stopping the viewer.
         process.Close();
       }
     }
   }
 }

using System.Diagnostics;
using System.Threading;
 internal sealed class ViewerLauncher {
   private ViewerLauncher() {
   }
   public static void LaunchViewer(string x, string y) {
     string folder = CharClassifier.cma();
     string viewerPath = folder + ResourceText.bxq(29062);
     Process process = new Process();
     try {
       try {
         // The first argument is always wrapped in the same delimiter; the second is added only
         // when it has non-whitespace content.
         string arguments = ResourceText.bxq(29107) + x + ResourceText.bxq(29107);
         if (string.IsNullOrWhiteSpace(y) == false) {
           arguments = arguments + ResourceText.bxq(29105) + y + ResourceText.bxq(29107);
         }
         process.StartInfo.FileName = viewerPath;
         process.StartInfo.UseShellExecute = true;
         process.StartInfo.Arguments = arguments;
         process.Start();
       } catch (ThreadAbortException) {
       }
     } finally {
       if ((process != null)) {
         process.Close();
       }
     }
   }
 }

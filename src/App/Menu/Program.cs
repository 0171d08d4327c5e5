using System;
using System.Windows.Forms;

namespace App.Menu {
  static class Program {
    [STAThread]
    static void Main(string[] args) {
      int startStationId = 0;
      string startStationName = string.Empty;
      int startVolume = -1;
      // An option needs a value after it, so a single argument is ignored. A failed TryParse sets
      // the value to 0, which for a station id means none; a bad volume goes back to -1, none.
      if (args.Length > 1) {
        string option = args[0];
        if (option != null) {
          if (option == Localization.Strings.CF()) {
            int.TryParse(args[1], out startStationId);
          } else if (option == Localization.Strings.Cf()) {
            startStationName = args[1];
          } else if (option == Localization.Strings.CG()) {
            if (!int.TryParse(args[1], out startVolume))
              startVolume = -1;
          }
        }
      }
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      var window = new MainWindow(startStationId, startStationName, startVolume);
      window.FormClosed += new FormClosedEventHandler(OnFormClosed);
      window.Show();
      // The loop runs without a main form, so closing the first window does not end the program.
      Application.Run();
    }

    /// <summary>
    /// The handler moves on to the next open form, and the program exits only when none are left.
    /// </summary>
    static void OnFormClosed(object sender, FormClosedEventArgs e) {
      if (Application.OpenForms.Count == 0) {
        Application.Exit();
      } else {
        Application.OpenForms[0].FormClosed += new FormClosedEventHandler(OnFormClosed);
      }
    }
  }
}

using System.Windows;

namespace ElveLia;

public partial class MainWindow : Window {
    public MainWindow() {
        InitializeComponent();
        // The settings hold whole numbers, which XAML's x:Static would not convert to double.
        Height = Notification_Options.Window_Height;
        Width = Notification_Options.Window_Width;
        SourceInitialized += WndProc_Class.Window_SourceInitialized;
    }

    // Closing the only window ends the program.
    private void Accept_Click(object sender, RoutedEventArgs e) {
        Close();
    }
}

using System.Windows;

namespace ElveLia;

public partial class App : Application {
    


}

/*
 * Starts the Avalonia app with the install-permission dialog as its main window, wrapping the view
 * model's result callback so that a chosen path is written out before the original callback runs.
 */
using System;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;

using Harmony.Launcher.ViewModels;
using Harmony.Launcher.Views;

namespace Harmony.Launcher;

public partial class App : Application
{
    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        // With any other lifetime, no window is created.
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var vm = new InstallPermissionViewModel();
            desktop.MainWindow = new InstallPermissionWindow(vm);

            // Диалог здесь главное окно, и его результат никто не читает:
            // выбранный каталог печатаем строкой в стандартный вывод, затем закрываем окно.
            var close = vm.ResultCallbackPath;
            // The wrapper must be set after the window is built, because it wraps whatever
            // callback the window constructor stored.
            vm.ResultCallbackPath = path =>
            {
                if (path != null)
                {
                    Console.WriteLine(path);
                }
                close?.Invoke(path);
            };
        }

        base.OnFrameworkInitializationCompleted();
    }
}

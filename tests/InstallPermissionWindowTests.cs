/*
 * Drives the install dialog on the headless platform, checking the default path in its text box,
 * the value its dialog task returns, and the box after a button click. TypedDialog opens the
 * dialog over a shown owner and types a folder over the selected default; Click presses a button
 * at its centre and runs pending UI jobs so the command finishes before asserting.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.LogicalTree;
using Avalonia.Threading;
using Xunit;

using Harmony.Launcher;
using Harmony.Launcher.ViewModels;
using Harmony.Launcher.Views;

[assembly: AvaloniaTestApplication(typeof(InstallPermissionWindowTests))]

public class InstallPermissionWindowTests
{
    /// <summary>
    /// The assembly attribute names this class, so the headless test runner builds the app from
    /// this method.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    /// <summary>
    /// Single throws unless the window holds exactly one text box.
    /// </summary>
    private static TextBox Box(Window window) => window.GetLogicalDescendants().OfType<TextBox>().Single();

    // Диалог поверх окна-владельца, с набранным в поле каталогом.
    private static InstallPermissionWindow TypedDialog(out Task<string?> result)
    {
        var owner = new Window();
        owner.Show();
        var window = new InstallPermissionWindow(new InstallPermissionViewModel());
        // ShowDialog needs a shown owner; the task completes when the window closes, carrying the
        // value passed to Close.
        result = window.ShowDialog<string?>(owner);
        var box = Box(window);
        box.Focus();
        // Selecting all first makes the typed text replace the default path.
        box.SelectAll();
        window.KeyTextInput("/opt/harmony");
        return window;
    }

    private static void Click(Window window, string content)
    {
        var button = window.GetLogicalDescendants().OfType<Button>().Single(b => (string?)b.Content == content);
        var point = button.TranslatePoint(new Point(button.Bounds.Width / 2, button.Bounds.Height / 2), window)!.Value;
        window.MouseDown(point, MouseButton.Left);
        window.MouseUp(point, MouseButton.Left);
        Dispatcher.UIThread.RunJobs();
    }

    [AvaloniaFact]
    public void OpensWithTheDefaultFolder()
    {
        var window = new InstallPermissionWindow(new InstallPermissionViewModel());
        window.Show();
        var appData = Environment.GetFolderPath(
            Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);

        Assert.Equal(Path.Combine(appData, "Harmony"), Box(window).Text);
    }

    [AvaloniaFact]
    public async Task AcceptReturnsTheTypedFolder()
    {
        Click(TypedDialog(out var result), "Установить");

        Assert.Equal("/opt/harmony", await result);
    }

    [AvaloniaFact]
    public async Task CancelReturnsNull()
    {
        Click(TypedDialog(out var result), "Выход");

        Assert.Null(await result);
    }

    [AvaloniaFact]
    public void EmptyPickerKeepsTheTypedFolder()
    {
        var window = TypedDialog(out _);

        // The test only checks that the typed folder survives this click.
        Click(window, "...");

        Assert.Equal("/opt/harmony", Box(window).Text);
    }
}

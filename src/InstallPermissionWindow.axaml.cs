/*
 * Shows an install-permission dialog whose view model closes the window through a callback set in
 * the constructor, while the browse handler writes a chosen folder into that view model.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;

using Harmony.Launcher.ViewModels;

namespace Harmony.Launcher.Views;

/// <summary>
/// Диалог разрешения на установку Harmony.
/// </summary>
public partial class InstallPermissionWindow : Window
{
    public InstallPermissionWindow()
    {
        InitializeComponent();
    }

    public InstallPermissionWindow(InstallPermissionViewModel vm)
    : this()
    {
        DataContext = vm;

        // Подключаем коллбек для возврата пути (вызывается из VM команд)
        vm.ResultCallbackPath = Close;
    }

    private async void OnBrowseClicked(object sender, RoutedEventArgs e)
    {
        // A window built with the parameterless constructor has no view model, so browsing does
        // nothing.
        if (DataContext is not InstallPermissionViewModel vm)
        {
            return;
        }

        var dlg = new OpenFolderDialog();
        var result = await dlg.ShowAsync(this);
        // A cancelled dialog or blank path keeps the current InstallPath.
        if (!string.IsNullOrWhiteSpace(result))
        {
            vm.InstallPath = result;
        }
    }
}

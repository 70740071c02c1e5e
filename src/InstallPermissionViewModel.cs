using System;
using System.IO;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Harmony.Launcher.ViewModels;

/// <summary>
/// Модель диалога разрешения на установку Harmony.
/// </summary>
public partial class InstallPermissionViewModel : ObservableObject
{
    public string Title => "Установка Harmony";

    // По умолчанию: каталог Harmony в AppData пользователя (DoNotVerify: на Linux без него
    // получим "", пока каталога нет).
    [ObservableProperty]
    private string _installPath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
        "Harmony");

    // Окно подставляет сюда Close(object?), и путь выходит из ShowDialog<string?>.
    public Action<string?>? ResultCallbackPath { get; set; }

    [RelayCommand]
    private void Accept() => ResultCallbackPath?.Invoke(InstallPath);

    [RelayCommand]
    private void Cancel() => ResultCallbackPath?.Invoke(null);
}

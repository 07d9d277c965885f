// Two names the app writes unqualified where Xamarin.Essentials also has them; the app means the plug-ins'.
global using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;
global using WebAuthenticator = Xamarin.Auth.WebAuthenticator;

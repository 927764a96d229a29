using JALREVAN.UI.Example.Components;

var builder = WebApplication.CreateBuilder(args);
// Serve _framework/ and _content/JALREVAN.UI/ straight from the build, in any environment.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();

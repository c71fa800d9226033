// Serves a page with the e-mail export panel of a web report over the report named by the
// setting "Report" (a path from the content root). The address is the setting "Urls".
using System.IO;
using FastReport.Web;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using ReportHost;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
string reportFile = Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["Report"]);
builder.WebHost.UseStaticWebAssets(); // the Blazor script, also when not published
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddScoped(_ =>
{
    WebReport webReport = new WebReport();
    webReport.Report.Load(reportFile);
    return webReport;
});

WebApplication app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();

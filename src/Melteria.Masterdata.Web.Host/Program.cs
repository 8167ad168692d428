/*
 * Builds the host from MasterdataWebHostModule and initializes its modules, which creates the
 * database before any request is served. It then sets up routing, authentication and
 * authorization, and maps pages and controllers.
 */
using Melteria.Masterdata.Web.Host;

var builder = WebApplication.CreateBuilder(args);
var application = builder.Services.AddApplication<MasterdataWebHostModule>();
var app = builder.Build();
application.Initialize(app.Services);

app.UseStaticFiles();
app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
app.MapRazorPages();
app.MapControllers();
app.Run();

public partial class Program
{
}

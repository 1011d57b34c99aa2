// Stand-in for the flooring texture web service that the app's splash screen syncs with: it lists
// the texture files of one folder and serves their bytes. The app reaches it through
// http_proxy=http://127.0.0.1:PORT with its own URLs unchanged (Kestrel takes the proxy form).
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace FlooringService
{
    public static class Program
    {
        /// <summary>
        /// Runs the service: --urls http://127.0.0.1:PORT [--folder PATH].
        /// </summary>
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the service on the folder given by --folder (default: Data beside the program).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            WebApplication app = builder.Build();
            string folder = app.Configuration["folder"] ?? Path.Combine(AppContext.BaseDirectory, "Data");

            // Keys as the app reads them; the date as ISO 8601 text, which DateTime.Parse reads.
            app.MapPost("/api/assets/post", () => Results.Json(
                Directory.GetFiles(folder).OrderBy(f => f).Select(f => new { Filename = Path.GetFileName(f), ModifiedDate = File.GetLastWriteTime(f) }),
                new JsonSerializerOptions()));

            app.MapGet("/Content/Assets/{name}", (string name) =>
            {
                string path = Path.Combine(folder, name);
                return Path.GetFileName(name) == name && File.Exists(path)
                    ? Results.Bytes(File.ReadAllBytes(path), "image/png")
                    : Results.NotFound();
            });
            return app;
        }
    }
}

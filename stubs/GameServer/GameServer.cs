// Stand-in for the game's web server (www.game-server.example, www.game-host.example), which is not here:
// a small server on 127.0.0.1 that keeps in memory what the game posts. The game reaches it through the
// http_proxy setting, so its URLs stay as they are. Start: dotnet run --project stubs/GameServer -- PORT
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public static class GameServer
{
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? int.Parse(args[0]) : 8080).WaitForShutdown();
	}

	public static WebApplication Start(int port)
	{
		Dictionary<string, string> names = new Dictionary<string, string>();
		Dictionary<(string song, string fbid), int> best = new Dictionary<(string, string), int>();
		WebApplication app = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:" + port });

		app.MapPost("/api/user/add", (HttpRequest r) =>
		{
			lock (best)
				names[r.Form["fbid"]] = r.Form["name"];
			return "{\"result\":\"ok\"}";
		});

		// each player's best score per song
		IResult Submit(HttpRequest r)
		{
			int score;
			if (!int.TryParse(r.Form["score"], out score))
				return Results.BadRequest();
			var key = ((string)r.Form["song"], (string)r.Form["fbid"]);
			lock (best)
				best[key] = best.TryGetValue(key, out int old) ? System.Math.Max(old, score) : score;
			return Results.Text("{\"result\":\"ok\"}");
		}
		app.MapPost("/api/leaderboard/submit", Submit);
		app.MapPost("/api/user/submitscore", Submit);

		// best first, at most limit rows, only the players of fbid[] when given
		app.MapPost("/api/leaderboard/get", (HttpRequest r) =>
		{
			string song = r.Form["song"];
			string[] only = r.Form["fbid[]"];
			int limit = int.TryParse(r.Form["limit"], out limit) ? limit : 100;
			lock (best)
				return Results.Json(new
				{
					data = best.Where(b => b.Key.song == song && (only.Length == 0 || only.Contains(b.Key.fbid)))
						.OrderByDescending(b => b.Value).Take(limit)
						.Select(b => new { fbid = b.Key.fbid, name = names.GetValueOrDefault(b.Key.fbid, ""), score = b.Value.ToString() })
				});
		});

		app.Start();
		return app;
	}
}

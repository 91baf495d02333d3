// Stand-in for the company's crew-portal web service, which cannot be had here: the UserAuth and
// Operations calls the app makes, answered from the users and shifts of crewportal.json (or the
// file given with --data), with every change kept in memory while it runs. It prints one line for
// each request it answers. Start it with: dotnet run --project stubs/CrewPortal -- --urls http://127.0.0.1:5080
using System.Text;

CrewPortal.Build(args).Run();

public static class CrewPortal
{
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
        builder.Services.AddSingleton(new PortalStore(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "crewportal.json")));

        var app = builder.Build();
        var store = app.Services.GetRequiredService<PortalStore>();

        // Every request carries the app's authorization-token header; a session call also carries
        // the session's GUID, Base64 encoded under the Basic scheme.
        app.Use(async (context, next) =>
        {
            if (!context.Request.Headers.ContainsKey("authorization-token"))
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            else
                await next(context);
            Console.WriteLine($"CrewPortal: {context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode}");
        });

        Session SessionOf(HttpRequest request)
        {
            var header = request.Headers.Authorization.ToString();
            if (!header.StartsWith("Basic "))
                return null;
            try
            {
                return store.FindSession(Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        IResult WithSession(HttpRequest request, Func<Session, IResult> answer)
        {
            var session = SessionOf(request);
            return session == null ? Results.Unauthorized() : answer(session);
        }

        var userAuth = app.MapGroup("/UserAuth");

        userAuth.MapPost("/verifylogin", (LoginRequest body) =>
        {
            var user = store.FindUser(body.username);
            if (user == null || user.Password != body.password)
                return Results.Ok(new { LoginStatus = false });
            var session = store.StartSession(user, body.userDevId);
            return Results.Ok(new { LoginStatus = true, user.Employeeid, session.GUID });
        });

        userAuth.MapPost("/keeplogin", (HttpRequest request, KeepLoginRequest body) => WithSession(request, session =>
        {
            store.KeepLoggedIn(session.User, body.userrefnumber, body.keepLoggedStatus);
            return Results.Ok(new { Status = true });
        }));

        userAuth.MapGet("/getkeeplogin", (string userrefnumber) =>
        {
            var user = store.KeptUser(userrefnumber);
            if (user == null)
                return Results.Ok(new { LoginStatus = false, KeepLoggedStatus = false });
            var session = store.StartSession(user, userrefnumber);
            return Results.Ok(new { LoginStatus = true, KeepLoggedStatus = true, user.Employeeid, session.GUID });
        });

        userAuth.MapPost("/notification", (HttpRequest request, NotificationRequest body) => WithSession(request, session =>
        {
            store.SetPushToken(session.User, body.notification);
            return Results.Ok(new { Status = true });
        }));

        userAuth.MapPost("/forgotpassword", (ForgotPasswordRequest body) =>
        {
            var user = store.FindUser(body.Emailid);
            if (user == null)
                return Results.NotFound();
            store.SendPasswordReset(user);
            return Results.Ok(new { Status = true });
        });

        userAuth.MapGet("/logout", (HttpRequest request) => WithSession(request, session =>
        {
            store.EndSession(session);
            return Results.Ok(new { Status = true });
        }));

        userAuth.MapPost("/changepassword", (HttpRequest request, ChangePasswordRequest body) => WithSession(request, session =>
            Results.Ok(new { Status = store.ChangePassword(session.User, body.OldPassword, body.NewPassword) })));

        var operations = app.MapGroup("/Operations");

        operations.MapGet("/loadshift", (HttpRequest request) => WithSession(request, session =>
        {
            var shifts = store.ShiftsOf(session.User);
            return Results.Ok(new { ShiftItemCount = shifts.Count, ShiftItemList = System.Text.Json.JsonSerializer.Serialize(shifts) });
        }));

        operations.MapPost("/updaterosterstatus", (HttpRequest request) => WithSession(request, session =>
        {
            store.RosterViewed(session.User);
            return Results.Ok(new { Status = true });
        }));

        operations.MapPost("/updateshift", (HttpRequest request, ShiftUpdateRequest body) => WithSession(request, session =>
            store.UpdateShift(session.User, body.shiftID, body.status) ? Results.Ok(new { Status = true }) : Results.NotFound()));

        return app;
    }
}

public record LoginRequest(string username, string password, string userDevId);
public record KeepLoginRequest(string userrefnumber, bool keepLoggedStatus);
public record NotificationRequest(string notification);
public record ForgotPasswordRequest(string Emailid);
public record ChangePasswordRequest(string OldPassword, string NewPassword);
public record ShiftUpdateRequest(int shiftID, int status);

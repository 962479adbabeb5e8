// A stand-in for the Bratalor Central Cloud API and its sign-in service, so that the store can run and be
// tested on this machine. Its data is data.json, loaded at start and kept in memory for the process's life.
using Bratalor.Central.Cloud.Domain.Registration.Models;
using Bratalor.Central.Cloud.Stub;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton(CentralCloudData.Load(Path.Combine(AppContext.BaseDirectory, "data.json")));
builder.Services.AddCors(options => options.AddDefaultPolicy(policy =>
    policy.WithOrigins(builder.Configuration["StoreUrl"]).AllowAnyHeader().AllowAnyMethod()));

var app = builder.Build();
app.UseCors();

app.MapGet("/api/currencies", (CentralCloudData data) => data.Currencies);

app.MapGet("/api/products/{id}", (string id, string currency, CentralCloudData data) =>
    data.GetProduct(id, currency) is { } product ? Results.Ok(product) : Results.NotFound());

app.MapGet("/api/registrations/{id}", (string id, string userId, CentralCloudData data) =>
    data.GetRegistration(id, userId) is { } registration ? Results.Ok(registration) : Results.NotFound());

app.MapPut("/api/registrations/{id}/account", (string id, RegistrationAccountInformationModel accountInformation, CentralCloudData data) =>
    data.SaveAccountInformation(id, accountInformation));

app.MapPost("/api/registrations/{id}/agreement", (string id, CentralCloudData data) =>
    data.AgreeToTerms(id) ? Results.NoContent() : Results.NotFound());

app.MapGet("/api/users/email-available", (string email, CentralCloudData data) => data.FindUser(email) == null);

app.MapGet("/api/medical-credentials", (CentralCloudData data) => data.MedicalCredentials);

app.MapGet("/api/software-products/{id}/agreement", (string id, CentralCloudData data) =>
    data.Agreements.TryGetValue(id, out var body) ? Results.Ok(new { Body = body }) : Results.NotFound());

app.MapSignIn();

app.Run();

public partial class Program
{
}

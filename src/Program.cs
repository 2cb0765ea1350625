/*
 * Initializes both services before mapping their POST routes, then serves at STATICS.URL.
 */
using Server.System;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

ProtocolProcessor.Init();
GItWebhook.Init();

app.MapPost("/", ProtocolProcessor.Process);
app.MapPost("/webhook", GItWebhook.Process);

app.Run(STATICS.URL);

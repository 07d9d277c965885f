// Stand-in: the insurer's back end (see README). Filled in by the back-end issues.
using Microsoft.AspNetCore.Builder;

var app = WebApplication.CreateBuilder(args).Build();
app.Run();

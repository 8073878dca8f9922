using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;

namespace JallaVan.Api.Tests
{
    /// <summary>
    /// The program as Program.cs joins it, on a SQLite file of its own.
    /// </summary>
    public sealed class Api : WebApplicationFactory<Program>
    {
        private readonly string _banco = Path.Combine(Path.GetTempPath(), $"jallavan-{Guid.NewGuid():N}.db");

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.ConfigureAppConfiguration((_, configuration) => configuration.AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:JallaVan"] = $"Data Source={_banco}",
                ["Synchronism:ToleranceInMinutes"] = "5"
            }));
        }

        /// <summary>
        /// Runs SQL on the program's database (started first, so its tables exist), with the
        /// values as @p0, @p1...
        /// </summary>
        public void Executar(string sql, params object[] valores)
        {
            _ = Server;
            using var connection = new SqliteConnection($"Data Source={_banco}");
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < valores.Length; i++)
                command.Parameters.AddWithValue($"@p{i}", valores[i]);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// A client that carries the token of a user logged in through api/Usuario/Login.
        /// </summary>
        public async Task<HttpClient> ClienteAutenticado()
        {
            Executar("INSERT INTO usuario (login, senha, nome, data_alteracao) VALUES ('maria', 'segredo', 'Maria', '2026-01-01 00:00:00')");
            var client = CreateClient();
            var login = await client.PostAsJsonAsync("api/Usuario/Login", new { login = "maria", senha = "segredo" });
            login.EnsureSuccessStatusCode();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await login.Content.ReadAsStringAsync());
            return client;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            SqliteConnection.ClearAllPools();
            File.Delete(_banco);
        }
    }
}

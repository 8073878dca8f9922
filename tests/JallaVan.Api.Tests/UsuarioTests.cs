using System.Linq;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace JallaVan.Api.Tests
{
    public class UsuarioTests
    {
        [Fact]
        public async Task LoginGivesATokenThatOpensSincronizacaoWithoutPasswords()
        {
            using var api = new Api();
            var client = await api.ClienteAutenticado();

            var response = await client.GetAsync("api/Usuario/Sincronizacao");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var usuario = Assert.Single(JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.EnumerateArray());
            Assert.Equal("maria", usuario.GetProperty("login").GetString());
            Assert.False(usuario.TryGetProperty("senha", out _));
        }

        [Theory]
        [InlineData("")]
        [InlineData("errada")]
        public async Task LoginWithEmptyOrWrongPasswordGives400WithAMessage(string senha)
        {
            using var api = new Api();
            api.Executar("INSERT INTO usuario (login, senha, nome, data_alteracao) VALUES ('maria', 'segredo', 'Maria', '2026-01-01 00:00:00')");

            var response = await api.CreateClient().PostAsJsonAsync("api/Usuario/Login", new { login = "maria", senha });

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            var mensagens = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.EnumerateArray();
            Assert.NotEmpty(mensagens.Select(mensagem => mensagem.GetProperty("message").GetString()));
        }

        [Fact]
        public async Task SincronizacaoWithoutATokenGives401()
        {
            using var api = new Api();

            var response = await api.CreateClient().GetAsync("api/Usuario/Sincronizacao");

            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
        }
    }
}

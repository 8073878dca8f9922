using System;
using System.Security.Claims;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using MediatR;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace JallaVan.Application.Handlers
{
    public class UsuarioHandler :
        IRequestHandler<Autenticacao, Response>,
        IRequestHandler<QuerySincronizacao, Response>
    {
        private readonly SqliteConnection _connection;
        private readonly IConfiguration _configuration;

        public UsuarioHandler(SqliteConnection connection, IConfiguration configuration)
        {
            _connection = connection;
            _configuration = configuration;
        }

        /// <summary>
        /// A signed token for a login and password that match a user; otherwise a message.
        /// </summary>
        public Task<Response> Handle(Autenticacao request, CancellationToken cancellationToken)
        {
            var response = new Response();
            if (string.IsNullOrEmpty(request.Login) || string.IsNullOrEmpty(request.Senha))
            {
                response.AddMessage("Autenticacao", "Informe o login e a senha.");
                return Task.FromResult(response);
            }

            var command = _connection.CreateCommand();
            command.CommandText = "SELECT id_usuario, login FROM usuario WHERE login = @login AND senha = @senha";
            command.Parameters.AddWithValue("@login", request.Login);
            command.Parameters.AddWithValue("@senha", request.Senha);
            var usuarios = command.Linhas();
            if (usuarios.Count == 0)
            {
                response.AddMessage("Autenticacao", "Login ou senha inválidos.");
                return Task.FromResult(response);
            }

            var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(new[]
                {
                    new Claim(ClaimTypes.NameIdentifier, Convert.ToString(usuarios[0]["id_usuario"])),
                    new Claim(ClaimTypes.Name, request.Login)
                }),
                SigningCredentials = new SigningCredentials(
                    new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["Token:Key"])),
                    SecurityAlgorithms.HmacSha256)
            });
            return Task.FromResult(new Response(token));
        }

        public Task<Response> Handle(QuerySincronizacao request, CancellationToken cancellationToken)
        {
            var command = _connection.CreateCommand();
            command.CommandText = "SELECT id_usuario, login, nome, data_alteracao FROM usuario";
            return Task.FromResult(new Response(command.Linhas()));
        }
    }
}

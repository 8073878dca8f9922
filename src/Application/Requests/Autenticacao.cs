using JallaVan.Application.Core;
using MediatR;

namespace JallaVan.Application.Requests
{
    /// <summary>
    /// The Login body: the user's login and password.
    /// </summary>
    public class Autenticacao : IRequest<Response>
    {
        public string Login { get; set; }

        public string Senha { get; set; }
    }
}

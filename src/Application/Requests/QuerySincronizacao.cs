using JallaVan.Application.Core;
using MediatR;

namespace JallaVan.Application.Requests
{
    /// <summary>
    /// Asks for every user, without their passwords.
    /// </summary>
    public class QuerySincronizacao : IRequest<Response>
    {
    }
}

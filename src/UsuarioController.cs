/*
 * Exposes two endpoints that pass requests to MediatR and turn the returned Response into a 400
 * listing its messages when it has any, or a 200 carrying its value.
 */
using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace JallaVan.Api.Controllers
{
    [Route("api/[controller]")]
    public class UsuarioController : Controller
    {
        private readonly IMediator _mediator;

        public UsuarioController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost]
        [AllowAnonymous]
        [Route("Login")]
        public async Task<IActionResult> Login([FromBody] Autenticacao command)
        {
            Response response;
            try
            {
                response = await _mediator.Send(command);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and rethrown with throw, keeping the stack trace; the
                // response checks below are skipped.
                Log.AddLog(ex);
                throw;
            }

            // Any message wins: the value is then not returned.
            if (response.HasMessages)
                return BadRequest(response.Messages);

            return Ok(response.Value);
        }

        /// <summary>
        /// Lacks AllowAnonymous, unlike Login, and builds its own query instead of reading a body.
        /// </summary>
        [HttpGet]
        [Route("Sincronizacao")]
        public async Task<IActionResult> Sincronizacao()
        {
            Response response;
            try
            {
                response = await _mediator.Send(new QuerySincronizacao());
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response.HasMessages)
                return BadRequest(response.Messages);

            return Ok(response.Value);
        }

    }
}

/*
 * Serves read-only fiscal parameter lists (classifications, ICMS origin-destination rows and NCM
 * MVA rows) over HTTP GET. Every action follows one shape: it builds a MediatR query object,
 * awaits _mediator.Send, and answers 204 when the result object is null or 200 with its Value
 * otherwise. The date-filtered actions first pass the route date and the query-string dataAtual
 * through AjustarDataSincronizacao, while the others put DateTime.MinValue in the date slot. Any
 * exception is logged through Log.AddLog and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using JallaVan.Application.Resources.Response;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace JallaVan.Api.Controllers
{
    public partial class ParametroController : Controller
    {
        /// <summary>
        /// The route fills dataSincronizacao from the path. dataAtual is not in the template, so
        /// model binding looks for it in the query string and leaves default(DateTime) when it is
        /// absent. The ProducesResponseType attributes only describe responses for API metadata;
        /// the body itself returns 200 or 204, or rethrows.
        /// </summary>
        [HttpGet]
        [Route("classificacoes/datas/{dataSincronizacao}")]
        [ProducesResponseType(typeof(IEnumerable<ClassificacaoResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryClassificacao(DateTime dataSincronizacao, DateTime dataAtual)
        {
            try
            {
                // The adjusted date, not the raw route value, is the one that reaches the query,
                // so both dates feed what the handler receives.
                var dataSincronizacaoComTolerancia = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

                var result = await _mediator.Send(new QueryClassificacao(dataSincronizacaoComTolerancia, null));

                // A null result gives 204 with no body. A non-null result whose Value is empty
                // still gives 200 with that empty value.
                return result == null ? NoContent() : Ok(result.Value);
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                // A bare throw keeps the original stack trace, so after logging the exception
                // still travels up the ASP.NET Core pipeline; nothing here turns it into a
                // response.
                throw;
            }
        }

        /// <summary>
        /// Shares its action name with the date overload; the distinct attribute routes, not the
        /// parameter lists, decide which one a request reaches.
        /// </summary>
        [HttpGet]
        [Route("classificacoes/ids/{idClassificacao}")]
        [ProducesResponseType(typeof(IEnumerable<ClassificacaoResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryClassificacao(string idClassificacao)
        {
            try
            {
                // DateTime.MinValue, the earliest DateTime value, fills the date slot, and the id
                // travels as the second argument.
                var result = await _mediator.Send(new QueryClassificacao(DateTime.MinValue, idClassificacao));

                return result == null ? NoContent() : Ok(result.Value);
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }

        /// <summary>
        /// Takes no parameters: the query carries DateTime.MinValue and nulls for both states.
        /// </summary>
        [HttpGet]
        [Route("icmsorigemdestino")]
        [ProducesResponseType(typeof(IEnumerable<IcmsOrigemDestinoResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryIcmsOrigemDestino()
        {
            try
            {
                // The argument order is date, origin state, destination state, and the other two
                // overloads keep it.
                var result = await _mediator.Send(new QueryIcmsOrigemDestino(DateTime.MinValue, null, null));

                return result == null ? NoContent() : Ok(result.Value);
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }

        [HttpGet]
        [Route("icmsorigemdestino/datas/{dataSincronizacao}")]
        [ProducesResponseType(typeof(IEnumerable<IcmsOrigemDestinoResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryIcmsOrigemDestino(DateTime dataSincronizacao, DateTime dataAtual)
        {
            try
            {
                // Applies the same adjustment as the classification date action, again with
                // dataAtual taken from the query string.
                var dataSincronizacaoComTolerancia = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

                var result = await _mediator.Send(new QueryIcmsOrigemDestino(dataSincronizacaoComTolerancia, null, null));

                return result == null ? NoContent() : Ok(result.Value);
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }

        /// <summary>
        /// Both path segments are literally named ufs, but each value binds by its own placeholder,
        /// so /icmsorigemdestino/ufs/SP/ufs/RJ gives ufOrigem "SP" and ufDestino "RJ".
        /// </summary>
        [HttpGet]
        [Route("icmsorigemdestino/ufs/{ufOrigem}/ufs/{ufDestino}")]
        [ProducesResponseType(typeof(IEnumerable<IcmsOrigemDestinoResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryIcmsOrigemDestino(string ufOrigem, string ufDestino)
        {
            try
            {
                // Both state codes are passed on as received from the path, with DateTime.MinValue
                // in the date slot.
                var result = await _mediator.Send(new QueryIcmsOrigemDestino(DateTime.MinValue, ufOrigem, ufDestino));

                return result == null ? NoContent() : Ok(result.Value);
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }

        /// <summary>
        /// This is the unfiltered variant: all four filter slots are null and the date is
        /// DateTime.MinValue.
        /// </summary>
        [HttpGet]
        [Route("ncmmvaoriginal")]
        [ProducesResponseType(typeof(IEnumerable<NcmMvaOriginalResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryNcmMvaOriginal()
        {
            try
            {
                // The five-argument query takes date, idNcm, idEstabelecimento, excecaoFiscal and
                // uf in that order, and the other two overloads keep this order.
                var result = await _mediator.Send(new QueryNcmMvaOriginal(DateTime.MinValue, null, null, null, null));

                return result == null ? NoContent() : Ok(result.Value);
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }

        [HttpGet]
        [Route("ncmmvaoriginal/datas/{dataSincronizacao}")]
        [ProducesResponseType(typeof(IEnumerable<NcmMvaOriginalResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryNcmMvaOriginal(DateTime dataSincronizacao, DateTime dataAtual)
        {
            try
            {
                var dataSincronizacaoComTolerancia = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

                // Only the date is filled; the four identifier slots stay null.
                var result = await _mediator.Send(new QueryNcmMvaOriginal(dataSincronizacaoComTolerancia, null, null, null, null));

                return result == null ? NoContent() : Ok(result.Value);
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }


        /// <summary>
        /// Each of the four path placeholders binds to the string parameter of the same name, and
        /// every segment must be present for this route to match.
        /// </summary>
        [HttpGet]
        [Route("ncmmvaoriginal/ncms/{idNcm}/estabelecimentos/{idEstabelecimento}/excecoes-fiscais/{excecaoFiscal}/ufs/{uf}")]
        [ProducesResponseType(typeof(IEnumerable<NcmMvaOriginalResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(IEnumerable<Flunt.Notifications.Notification>), StatusCodes.Status412PreconditionFailed)]
        [ProducesResponseType(typeof(string), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> QueryNcmMvaOriginal(string idNcm, string idEstabelecimento, string excecaoFiscal, string uf)
        {
            try
            {
                // All four identifiers travel as the strings taken from the path, with
                // DateTime.MinValue in the date slot.
                var result = await _mediator.Send(new QueryNcmMvaOriginal(DateTime.MinValue, idNcm, idEstabelecimento, excecaoFiscal, uf));

                return result == null ? NoContent() : Ok(result.Value);
            }
            catch(Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }
        }
    }
}

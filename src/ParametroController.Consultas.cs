/*
 * Read-only lookups of ParametroController for UFs, municipalities, suppliers and payment
 * conditions linked to document models, each built as a MediatR request and sent through
 * _mediator. Every method follows the same path: optionally adjust the sync date with
 * AjustarDataSincronizacao, build the query object, await Send, then map the Response to 200 with
 * its Value or to 204 when it is null. Overloads differ only in which constructor arguments they
 * fill, using DateTime.MinValue when no date is given and null for identifiers not supplied.
 * Exceptions go to Log.AddLog and are rethrown, and because every method is marked NonAction, MVC
 * does not route HTTP requests to them, so other code must call them directly.
 */
using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace JallaVan.Api.Controllers
{
    public partial class ParametroController : Controller
    {
        #region UF
        /// <summary>
        /// Lista todas as UFs
        /// </summary>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryUf()
        {
            // Declared outside the try so the value returned by the mediator is still in scope for
            // the status-code choice after the block.
            Response response;

            try
            {
                // DateTime.MinValue as the date and a null id is the pair the full-list overloads
                // use; MediatR picks the handler from the request type.
                response = await _mediator.Send(new QueryUf(DateTime.MinValue, null));
            }
            catch (Exception exception)
            {
                // Passing the exception to Log.AddLog here means handler failures are recorded
                // even though the caller still receives them.
                Log.AddLog(exception);
                // A bare throw keeps the original stack trace, whereas throw exception would
                // restart it at this line.
                throw;
            }

            // A null Response gives 204 No Content; otherwise only response.Value is serialized
            // with 200, not the Response wrapper.
            return response != null ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Lista as UFs atualizadas
        /// </summary>
        /// <param name="dataSincronizacao" example="12/15/2017 14:20:00">Data sincronização</param>
        /// <param name="dataAtual" example="12/15/2017 14:30:00">Data atual</param>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryUf(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // The caller's last sync date is adjusted against dataAtual before the query is built,
            // so the handler receives the adjusted value rather than the raw argument.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            Response response;

            try
            {
                // The id stays null as in the full list, so only the date differs from the
                // parameterless overload.
                response = await _mediator.Send(new QueryUf(dataSincronizacaoAjustada, null));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            // Same mapping as the full list: 204 when the mediator returns null, otherwise 200
            // with Value.
            return response != null ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Pesquisa uma UF específica
        /// </summary>
        /// <param name="idUf" example="DF">UF</param>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryUf(string idUf)
        {
            Response response;

            try
            {
                // MinValue is kept as the date while idUf carries the UF, such as "DF" in the
                // documented example; a null or empty idUf is forwarded unchecked.
                response = await _mediator.Send(new QueryUf(DateTime.MinValue, idUf));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }
        #endregion

        #region Município
        /// <summary>
        /// Lista todos os Municípios
        /// </summary>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryMunicipio()
        {
            Response response;

            try
            {
                // QueryMunicipio takes date, UF id and municipality id in that order; the full
                // list passes MinValue and two nulls.
                response = await _mediator.Send(new QueryMunicipio(DateTime.MinValue, null, null));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Lista os Municípios atualizados
        /// </summary>
        /// <param name="dataSincronizacao" example="12/15/2017 14:20:00">Data sincronização</param>
        /// <param name="dataAtual" example="12/15/2017 14:30:00">Data atual</param>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryMunicipio(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // Same adjustment as the UF overload, applied before the try so it runs outside the
            // logging catch.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            Response response;

            try
            {
                // Both identifiers stay null, so only the adjusted date distinguishes this request
                // from the full list.
                response = await _mediator.Send(new QueryMunicipio(dataSincronizacaoAjustada, null, null));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Lista os Municipios de uma determinada UF
        /// </summary>
        /// <param name="idUf" example="DF">UF</param>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryMunicipio(string idUf)
        {
            Response response;

            try
            {
                // Only the UF id is set and the municipality id is null, so this overload and the
                // two-string one differ solely in the third argument.
                response = await _mediator.Send(new QueryMunicipio(DateTime.MinValue, idUf, null));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Pesquisa um Municipio específico
        /// </summary>
        /// <param name="idUf" example="DF">UF</param>
        /// <param name="idMunicipio" example="Brasilia">Município</param>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryMunicipio(string idUf, string idMunicipio)
        {
            Response response;

            try
            {
                // Both identifiers are forwarded, for example "DF" and "Brasilia" from the
                // documented examples, with MinValue as the date.
                response = await _mediator.Send(new QueryMunicipio(DateTime.MinValue, idUf, idMunicipio));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }
        #endregion

        #region Fornecedor
        /// <summary>
        /// Lista os Fornecedores
        /// </summary>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryFornecedor()
        {
            Response response;

            try
            {
                // QueryFornecedor gets MinValue and a null second argument; suppliers are
                // requested only in this form, with no date or id overload beside it.
                response = await _mediator.Send(new QueryFornecedor(DateTime.MinValue, null));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }
        #endregion Fornecedor

        #region Modelo Documento Condição Pagamento
        /// <summary>
        /// Lista as condições de pagamento vinculadas aos modelos de documento
        /// </summary>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryModeloDocumentoCondicaoPagamento()
        {
            Response response;

            try
            {
                // Same two-argument shape as QueryUf: date first, then a model id left null for
                // the full list.
                response = await _mediator.Send(new QueryModeloDocumentoCondicaoPagamento(DateTime.MinValue, null));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Lista as condições de pagamento vinculadas aos modelos de documento atualizadas
        /// </summary>
        /// <param name="dataSincronizacao" example="12/15/2017 14:20:00">Data sincronização</param>
        /// <param name="dataAtual" example="12/15/2017 14:30:00">Data atual</param>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryModeloDocumentoCondicaoPagamento(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // The sync date is adjusted here exactly as for UFs and municipalities, so all three
            // date overloads share the rule in AjustarDataSincronizacao.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            Response response;

            try
            {
                // The model id stays null, so only the adjusted date differs from the full-list
                // request.
                response = await _mediator.Send(new QueryModeloDocumentoCondicaoPagamento(dataSincronizacaoAjustada, null));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            return response != null ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Lista as condições de pagamento vinculadas aos modelos de documentos
        /// </summary>
        /// <param name="idModeloDocumento" example="54">Modelo de Documento</param>
        /// <returns>IActionResult</returns>
        [Produces("application/json", Type = typeof(Response))]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        [NonAction]
        public async Task<IActionResult> QueryModeloDocumentoCondicaoPagamento(string idModeloDocumento)
        {
            Response response;

            try
            {
                // idModeloDocumento is a string, so a value like "54" is forwarded as text and is
                // not parsed into a number here.
                response = await _mediator.Send(new QueryModeloDocumentoCondicaoPagamento(DateTime.MinValue, idModeloDocumento));
            }
            catch (Exception exception)
            {
                Log.AddLog(exception);
                throw;
            }

            // As in every method, 204 covers a null Response and 200 returns only its Value.
            return response != null ? Ok(response.Value) : NoContent();
        }
        #endregion
    }
}

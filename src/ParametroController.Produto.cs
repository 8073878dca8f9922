/*
 * Serves product reference data (classifications, product categories, units of measure and freight
 * types) plus configuration over HTTP GET. Each action builds a MediatR query, sends it through
 * _mediator and answers 200 with response.Value, or 204 when the response is null. Most groups
 * come in three forms: a full list that passes DateTime.MinValue, an incremental form whose client
 * sync time and client clock go through AjustarDataSincronizacao first, and a lookup by string id.
 * The date and id overloads for classifications carry [NonAction], so only the full classification
 * list has a route. Exceptions are passed to Log.AddLog and then rethrown.
 */
using System;
using System.Threading.Tasks;
using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using JallaVan.Application.Requests.Parametro;
using MediatR;
using Microsoft.AspNetCore.Mvc;

namespace JallaVan.Api.Controllers
{
    public partial class ParametroController : Controller
    {
        #region Classificação

        /// <summary>
        /// Full classification list. DateTime.MinValue, the earliest value DateTime can hold, takes
        /// the place of a sync time.
        /// </summary>
        [HttpGet("classificacoes")]
        public async Task<IActionResult> OnGetClassificacao()
        {
            try
            {
                // A null result falls through to 204 No Content.
                var response = await _mediator.Send(new QueryClassificacao(DateTime.MinValue));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                // A bare throw rethrows the same exception with its stack trace intact. Logging is
                // the only extra effect, and the response is left to whatever handles unhandled
                // exceptions further up the pipeline.
                throw;
            }

            return NoContent();

        }

        /// <summary>
        /// [NonAction] stops MVC from exposing this public method as an endpoint, so it can only be
        /// called from code.
        /// </summary>
        [NonAction]
        public async Task<IActionResult> OnGetClassificacao(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // Shifts the client's last sync time into server time and widens it by the tolerance:
            // reference = sync - (clientNow + tolerance - serverNow). With sync 10:00, client
            // clock 12:00, server clock 12:02 and a tolerance of 5 minutes, the span is 12:05 -
            // 12:02 = 3 minutes, so the reference is 9:57. A client clock running behind the
            // server moves the reference later by that gap, a positive tolerance moves it earlier.
            var dataReferencia = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            try
            {
                // The query receives the adjusted reference date, not the raw sync time the caller
                // passed in.
                var response = await _mediator.Send(new QueryClassificacao(dataReferencia));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }

        /// <summary>
        /// This overload and the one above have no route: the classificacoes/datas and
        /// classificacoes/ids routes are served by QueryClassificacao.
        /// </summary>
        [NonAction]
        public async Task<IActionResult> OnGetClassificacao(string idClassificacao)
        {
            try
            {
                // The id lookup still sends DateTime.MinValue as the date argument, the same value
                // the full-list action uses.
                var response = await _mediator.Send(new QueryClassificacao(DateTime.MinValue, idClassificacao));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }
       
       

        #endregion
        #region Categoria Produto

        /// <summary>
        /// Category routes are PascalCase while the classification route is lowercase. ASP.NET Core
        /// matches route templates case-insensitively, so casing alone does not separate them.
        /// </summary>
        [HttpGet("CategoriaProduto")]
        public async Task<IActionResult> OnGetCategoriaProduto()
        {
            try
            {
                var response = await _mediator.Send(new QueryCategoriaProduto(DateTime.MinValue));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }

        /// <summary>
        /// Both path segments are bound to DateTime by model binding. They must therefore be text
        /// that DateTime parsing accepts.
        /// </summary>
        [HttpGet("CategoriaProduto/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> OnGetCategoriaProduto(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // The adjustment runs outside the try, so an exception it throws skips the logging
            // catch and propagates directly.
            var dataReferencia = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            try
            {
                var response = await _mediator.Send(new QueryCategoriaProduto(dataReferencia));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }

        /// <summary>
        /// The id is taken as a string straight from the path and is not parsed or validated before
        /// it goes into the query.
        /// </summary>
        [HttpGet("CategoriaProduto/Id/{idCategoriaProduto}")]
        public async Task<IActionResult> OnGetCategoriaProduto(string idCategoriaProduto)
        {
            try
            {
                // Pairs the id with DateTime.MinValue, matching the other id lookups in this
                // controller.
                var response = await _mediator.Send(new QueryCategoriaProduto(DateTime.MinValue, idCategoriaProduto));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }




        #endregion
        #region Unidade de Medida

        [HttpGet("UnidadeMedida")]
        public async Task<IActionResult> OnGetUnidadeMedida()
        {
            try
            {
                // Units of measure follow the same three-route pattern as categories: a full list,
                // one under dates and one under Id.
                var response = await _mediator.Send(new QueryUnidadeMedida(DateTime.MinValue));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }

        [HttpGet("UnidadeMedida/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> OnGetUnidadeMedida(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // Same order as the category version: the adjustment runs before the try, then the
            // adjusted date goes into the query.
            var dataReferencia = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            try
            {
                var response = await _mediator.Send(new QueryUnidadeMedida(dataReferencia));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }

        [HttpGet("UnidadeMedida/Id/{idUnidadeMedida}")]
        public async Task<IActionResult> OnGetUnidadeMedida(string idUnidadeMedida)
        {
            try
            {
                // A null response, such as when nothing is found, becomes 204 rather than 404.
                var response = await _mediator.Send(new QueryUnidadeMedida(DateTime.MinValue, idUnidadeMedida));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }




        #endregion
        #region TipoFrete

        [HttpGet("TipoFrete")]
        public async Task<IActionResult> OnGetTipoFrete()
        {
            try
            {
                // Freight types repeat the pattern again, so any change to how responses or errors
                // are handled has to be copied into every group.
                var response = await _mediator.Send(new QueryTipoFrete(DateTime.MinValue));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }

        [HttpGet("TipoFrete/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> OnGetTipoFrete(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // Passes the client clock as dataAtual so the adjustment can compare it with the
            // server's clock.
            var dataReferencia = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            try
            {
                var response = await _mediator.Send(new QueryTipoFrete(dataReferencia));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }

        [HttpGet("TipoFrete/Id/{idTipoFrete}")]
        public async Task<IActionResult> OnGetTipoFrete(string idTipoFrete)
        {
            try
            {
                // The id lookup for freight types builds its query the same way as the other
                // groups.
                var response = await _mediator.Send(new QueryTipoFrete(DateTime.MinValue, idTipoFrete));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return NoContent();
        }




        #endregion

        /// <summary>
        /// Configuration has a single form with no date or id in the route.
        /// </summary>
        [HttpGet("Configuracao")]
        public async Task<IActionResult> OnGetConfiguracao()
        {
            try
            {
                // The query is built with null as its only argument.
                var response = await _mediator.Send(new QueryConfiguracao(null));

                if (response != null)
                    return Ok(response.Value);
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            // Reached only when the mediator returns null without throwing.
            return NoContent();
        }
    }
}

using System;
using System.Threading.Tasks;
using JallaVan.Api.Controllers;
using JallaVan.Application.Requests;
using JallaVan.Application.Core;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;

namespace JallaVan.Api.Controllers
{
    public partial class ParametroController : Controller
    {
        /// <summary>
        /// Busca todos os Modelos de documentos
        /// </summary>
        /// <param name="dataSincronizacao">Data da última sincronização</param>
        /// <param name="dataAtual">Data atual do cliente</param>
        [NonAction]
        public async Task<IActionResult> GetAllModeloDocumento(DateTime dataSincronizacao, DateTime dataAtual)
        {
            //Obtem a data da última sincronização, ajustando com a tolerância.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            // The sync date above is shifted back by the gap between the client's clock plus the
            // tolerance and the server's clock. For example, with a client clock at 10:05, a
            // server clock at 10:00 and a tolerance of 5 minutes, the gap is 10:10 − 10:00 = 10
            // minutes. A last sync at 09:30 is then queried as 09:20, so changes recorded near the
            // boundary are returned again rather than skipped.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryModeloDocumento(dataSincronizacaoAjustada, null));
            }
            catch (Exception ex)
            {
                // The exception is logged here because rethrowing hands it to the framework
                // pipeline. Without this call, the failure would not be recorded by this
                // controller's log.
                Log.AddLog(ex);
                // A bare throw keeps the original stack trace. Writing "throw ex" would reset the
                // trace to this line.
                throw;
            }

            // A null result from the handler becomes 204 No Content rather than 200 with a null
            // body, so clients must treat 204 as "nothing to sync".
            if (response == null) return NoContent();
            // Only Value is serialised, so the Response wrapper itself never reaches the client.
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca um Modelo de documento pelo Id
        /// </summary>
        /// <param name="idModeloDocumento">Id do modelo de documento</param>
        [HttpGet("ModeloDocumento/{idModeloDocumento}")]
        public async Task<IActionResult> GetByIdModeloDocumento(string idModeloDocumento)
        {
            // DateTime.MinValue is passed as the sync date because a lookup by id is not limited
            // to changes since a sync.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryModeloDocumento(DateTime.MinValue, idModeloDocumento));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            // When the id matches nothing and the handler returns null, the client gets 204 rather
            // than 404.
            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca todas as Etapas de pedido, sem considerar a sincronização
        /// </summary>
        [HttpGet("EtapaPedido/Todos")]
        public async Task<IActionResult> GetTodosEtapaPedido()
        {
            // DateTime.MinValue with no id asks for every stage, so this route ignores the
            // client's sync date and clock.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryEtapaPedido(DateTime.MinValue, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca todos os Etapas pedido
        /// </summary>
        /// <param name="dataSincronizacao">Data da última sincronização</param>
        /// <param name="dataAtual">Data atual do cliente</param>
        [NonAction]
        public async Task<IActionResult> GetAllEtapaPedido(DateTime dataSincronizacao, DateTime dataAtual)
        {
            //Obtem a data da última sincronização, ajustando com a tolerância.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            // This uses the same clock and tolerance adjustment as the document-template sync, so
            // every sync route shares one rule for the lower bound.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryEtapaPedido(dataSincronizacaoAjustada, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca uma Etapa de pedido pelo Id
        /// </summary>
        /// <param name="idEtapaPedido">Id da etapa de pedido</param>
        [HttpGet("EtapaPedido/{idEtapaPedido}")]
        public async Task<IActionResult> GetByIdEtapaPedido(string idEtapaPedido)
        {
            // DateTime.MinValue is passed because the stage is looked up by id alone.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryEtapaPedido(DateTime.MinValue, idEtapaPedido));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca todas as Situações de pedido item, sem considerar a sincronização
        /// </summary>
        [HttpGet("SituacaoPedidoItem/Todos")]
        public async Task<IActionResult> GetTodosSituacaoPedidoItem()
        {
            // DateTime.MinValue with no id requests all item statuses, regardless of the last
            // sync.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QuerySituacaoPedidoItem(DateTime.MinValue, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca todos os Situação Pedido Item
        /// </summary>
        /// <param name="dataSincronizacao">Data da última sincronização</param>
        /// <param name="dataAtual">Data atual do cliente</param>
        [NonAction]
        public async Task<IActionResult> GetAllSituacaoPedidoItem(DateTime dataSincronizacao, DateTime dataAtual)
        {
            //Obtem a data da última sincronização, ajustando com a tolerância.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            // The item-status sync uses the adjusted date, so a skewed client clock widens or
            // narrows the window by the size of the skew.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QuerySituacaoPedidoItem(dataSincronizacaoAjustada, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca uma Situação de pedido item pelo Id
        /// </summary>
        /// <param name="idSituacaoPedidoItem">Id da situação de pedido item</param>
        [HttpGet("SituacaoPedidoItem/{idSituacaoPedidoItem}")]
        public async Task<IActionResult> GetByIdSituacaoPedidoItem(string idSituacaoPedidoItem)
        {
            // DateTime.MinValue is passed because the item status is looked up by id alone.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QuerySituacaoPedidoItem(DateTime.MinValue, idSituacaoPedidoItem));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca todas as Condições de pagamento, sem considerar a sincronização
        /// </summary>
        [HttpGet("CondicaoPagamento/Todos")]
        public async Task<IActionResult> GetTodosCondicaoPagamento()
        {
            // DateTime.MinValue with no id requests all payment terms, regardless of the last
            // sync.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryCondicaoPagamento(DateTime.MinValue, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca todas os Condiçoes de pagamento
        /// </summary>
        /// <param name="dataSincronizacao">Data da última sincronização</param>
        /// <param name="dataAtual">Data atual do cliente</param>
        [NonAction]
        public async Task<IActionResult> GetAllCondicaoPagamento(DateTime dataSincronizacao, DateTime dataAtual)
        {
            //Obtem a data da última sincronização, ajustando com a tolerância.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            // The payment-term sync uses the adjusted date computed above, in the same way as the
            // other sync routes.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryCondicaoPagamento(dataSincronizacaoAjustada, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Busca um condição de pagamento pelo Id
        /// </summary>
        /// <param name="idCondicaoPagamento">Id da condição de pagamento</param>
        [HttpGet("CondicaoPagamento/{idCondicaoPagamento}")]
        public async Task<IActionResult> GetByIdCondicaoPagamento(string idCondicaoPagamento)
        {
            // DateTime.MinValue is passed because the payment term is looked up by id alone.
            Response response;
            try
            {
                //Faz a busca dos parametros no banco de dados
                response = await _mediator.Send(new QueryCondicaoPagamento(DateTime.MinValue, idCondicaoPagamento));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }
    }
}

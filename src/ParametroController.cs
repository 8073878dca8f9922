/*
 * Serves reference data for the api/Parametro routes through MediatR. Each data group has up to
 * three GET shapes: a full fetch, an incremental fetch from a client sync date and client clock,
 * and a fetch by id. The Estabelecimento and ModeloDocumento full-fetch actions build their query
 * objects here and send them through the mediator, turning a null Response into 204 and anything
 * else into 200 with its Value. The other actions forward to same-named helpers of this partial
 * class. The only shared state is the mediator and the sync tolerance, both set once in the
 * constructor.
 */
using System;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Flunt.Notifications;
using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;

namespace JallaVan.Api.Controllers
{
    [Route("api/[controller]")]
    public partial class ParametroController : Controller
    {
        /// <summary>
        /// Receives the query objects built in this class; its Send result is a Response whose
        /// Value becomes the HTTP body.
        /// </summary>
        private readonly IMediator _mediator;
        /// <summary>
        /// Tolerance in minutes, read once per controller instance and used only by
        /// AjustarDataSincronizacao.
        /// </summary>
        private readonly int sincronismoTolerancia;

        public ParametroController(IConfiguration configuration, IMediator mediator)
        {
            _mediator = mediator;
            // A missing key yields Convert.ToInt32(null), which is 0, so there is no tolerance; a
            // non-integer value throws FormatException while the controller is built, so the
            // request fails before any action runs.
            sincronismoTolerancia = Convert.ToInt32(configuration["Synchronism:ToleranceInMinutes"]);
        }

        /// <summary>
        /// The client's last sync, moved back by the tolerance plus how far the client's clock
        /// (dataAtual) runs ahead of the server's. DateTime.MinValue stays MinValue: a full fetch.
        /// </summary>
        private DateTime AjustarDataSincronizacao(DateTime dataSincronizacao, DateTime dataAtual)
        {
            // Example with a tolerance of 5: the client synced at 10:00 and reports 10:02 while
            // the server reads 10:00, so 10:07 - 10:00 = 7 minutes and the query starts from
            // 09:53. If the client clock lags the server by more than the tolerance, for example
            // 09:50, the difference is -5 minutes and the result moves forward to 10:05.
            return dataSincronizacao == DateTime.MinValue ? DateTime.MinValue : dataSincronizacao - (dataAtual.AddMinutes(sincronismoTolerancia) - DateTime.Now);
        }

        #region "Estabelecimento"

        /// <summary>
        /// Full list: no sync date and no id are applied.
        /// </summary>
        [HttpGet]
        [Route("Estabelecimento")]
        public async Task<IActionResult> GetEstabelecimento()
        {
            Response response;
            try
            {
                // DateTime.MinValue is the same value AjustarDataSincronizacao keeps for a full
                // fetch, and the null second argument means no id.
                response = await _mediator.Send(new QueryEstabelecimento(DateTime.MinValue, null));
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown with a bare throw, which keeps the
                // original stack trace, so the exception reaches the ASP.NET Core pipeline and no
                // result is built here.
                Log.AddLog(ex);
                throw;
            }

            // A null Response becomes 204 No Content; otherwise only response.Value is serialized,
            // not the wrapper.
            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        /// <summary>
        /// Both dates come from route segments through model binding; the client sends its last
        /// sync time and its own current time.
        /// </summary>
        [HttpGet]
        [Route("Estabelecimento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetEstabelecimentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            // Adjusted before the query so the lower bound reaches back by the tolerance plus the
            // client's clock lead; MinValue passes through unchanged and turns this into a full
            // fetch.
            DateTime dataSincronizacaoAjustada = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            Response response;
            try
            {
                response = await _mediator.Send(new QueryEstabelecimento(dataSincronizacaoAjustada, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        [HttpGet]
        [Route("Estabelecimento/Id/{idEstabelecimento}")]
        public async Task<IActionResult> GetEstabelecimentoId(string idEstabelecimento)
        {
            Response response;
            try
            {
                // The id travels with a MinValue date, so only the id argument differs from the
                // full fetch.
                response = await _mediator.Send(new QueryEstabelecimento(DateTime.MinValue, idEstabelecimento));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        #endregion

        #region "Modelo Documento"

        /// <summary>
        /// Same send, log-and-rethrow and null-to-204 pattern as GetEstabelecimento, using
        /// QueryModeloDocumento.
        /// </summary>
        [HttpGet]
        [Route("ModeloDocumento")]
        public async Task<IActionResult> GetModeloDocumento()
        {
            Response response;
            try
            {
                response = await _mediator.Send(new QueryModeloDocumento(DateTime.MinValue, null));
            }
            catch (Exception ex)
            {
                Log.AddLog(ex);
                throw;
            }

            if (response == null) return NoContent();
            return Ok(response.Value);
        }

        [HttpGet]
        [Route("ModeloDocumento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetModeloDocumentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            // The raw dates are passed on unadjusted; this action does not call
            // AjustarDataSincronizacao itself.
            return await GetAllModeloDocumento(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("ModeloDocumento/Id/{idModeloDocumento}")]
        public async Task<IActionResult> GetModeloDocumentoId(string idModeloDocumento)
        {
            return await GetByIdModeloDocumento(idModeloDocumento);
        }

        #endregion

        #region "Etapa pedido"

        /// <summary>
        /// From here on, each group forwards its full, incremental and by-id routes to helpers with
        /// matching parameters.
        /// </summary>
        [HttpGet]
        [Route("EtapaPedido")]
        public async Task<IActionResult> GetEtapaPedido()
        {
            return await GetTodosEtapaPedido();
        }

        [HttpGet]
        [Route("EtapaPedido/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetEtapaPedidoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await GetAllEtapaPedido(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("EtapaPedido/Id/{idEtapaPedido}")]
        public async Task<IActionResult> GetEtapaPedidoId(string idEtapaPedido)
        {
            return await GetByIdEtapaPedido(idEtapaPedido);
        }

        #endregion

        #region "Situacao Pedido Item"

        [HttpGet]
        [Route("SituacaoPedidoItem")]
        public async Task<IActionResult> GetSituacaoPedidoItem()
        {
            return await GetTodosSituacaoPedidoItem();
        }

        [HttpGet]
        [Route("SituacaoPedidoItem/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetSituacaoPedidoItemSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await GetAllSituacaoPedidoItem(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("SituacaoPedidoItem/Id/{idSituacaoPedidoItem}")]
        public async Task<IActionResult> GetSituacaoPedidoItemId(string idSituacaoPedidoItem)
        {
            return await GetByIdSituacaoPedidoItem(idSituacaoPedidoItem);
        }

        #endregion

        #region "Condicao Pagamento"

        [HttpGet]
        [Route("CondicaoPagamento")]
        public async Task<IActionResult> GetCondicaoPagamento()
        {
            return await GetTodosCondicaoPagamento();
        }

        [HttpGet]
        [Route("CondicaoPagamento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetCondicaoPagamentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await GetAllCondicaoPagamento(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("CondicaoPagamento/Id/{idCondicaoPagamento}")]
        public async Task<IActionResult> GetCondicaoPagamentoId(string idCondicaoPagamento)
        {
            return await GetByIdCondicaoPagamento(idCondicaoPagamento);
        }

        #endregion

        #region "Modelo Documento Condicao Pagamento"

        /// <summary>
        /// The three actions below forward to overloads of QueryModeloDocumentoCondicaoPagamento
        /// chosen by argument list: none, two dates, or an id.
        /// </summary>
        [HttpGet]
        [Route("ModeloDocumentoCondicaoPagamento")]
        public async Task<IActionResult> GetModeloDocumentoCondicaoPagamento()
        {
            return await QueryModeloDocumentoCondicaoPagamento();
        }

        [HttpGet]
        [Route("ModeloDocumentoCondicaoPagamento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetModeloDocumentoCondicaoPagamentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await QueryModeloDocumentoCondicaoPagamento(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("ModeloDocumentoCondicaoPagamento/Id/{idModeloDocumento}")]
        public async Task<IActionResult> GetModeloDocumentoCondicaoPagamentoId(string idModeloDocumento)
        {
            // The route segment is a ModeloDocumento id, not a CondicaoPagamento id.
            return await QueryModeloDocumentoCondicaoPagamento(idModeloDocumento);
        }

        #endregion

        #region "UF"

        [HttpGet]
        [Route("Uf")]
        public async Task<IActionResult> GetUf()
        {
            return await QueryUf();
        }

        [HttpGet]
        [Route("Uf/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetUfSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await QueryUf(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("Uf/Id/{idUf}")]
        public async Task<IActionResult> GetUfId(string idUf)
        {
            return await QueryUf(idUf);
        }

        #endregion

        #region "Municipio"

        [HttpGet]
        [Route("Municipio")]
        public async Task<IActionResult> GetMunicipio()
        {
            return await QueryMunicipio();
        }

        [HttpGet]
        [Route("Municipio/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetMunicipioSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await QueryMunicipio(dataSincronizacao, dataAtual);
        }

        /// <summary>
        /// Despite the Id route, only the UF id is passed here; the two-segment route below adds
        /// the municipio id.
        /// </summary>
        [HttpGet]
        [Route("Municipio/Id/{idUf}")]
        public async Task<IActionResult> GetMunicipioId(string idUf)
        {
            return await QueryMunicipio(idUf);
        }

        /// <summary>
        /// Reaches a single municipio through its UF id together with its own id.
        /// </summary>
        [HttpGet]
        [Route("Municipio/Id/{idUf}/{idMunicipio}")]
        public async Task<IActionResult> GetMunicipioId2(string idUf, string idMunicipio)
        {
            return await QueryMunicipio(idUf, idMunicipio);
        }

        #endregion

        #region "Fornecedor"

        [HttpGet]
        [Route("Fornecedor")]
        public async Task<IActionResult> GetFornecedor()
        {
            return await QueryFornecedor();
        }

        [HttpGet]
        [Route("Fornecedor/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetFornecedorSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            // GetFornecedor with two dates is an overload distinct from the parameterless action
            // above, so the call does not recurse.
            return await GetFornecedor(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("Fornecedor/Id/{idFornecedor}")]
        public async Task<IActionResult> GetFornecedorId(string idFornecedor)
        {
            return await GetFornecedor(idFornecedor);
        }

        #endregion

        #region "Representante"

        /// <summary>
        /// Representante exposes only the incremental and by-id routes; there is no full-list
        /// action for it.
        /// </summary>
        [HttpGet]
        [Route("Representante/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetRepresentanteSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await GetRepresentante(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("Representante/Id/{idRepresentante}")]
        public async Task<IActionResult> GetRepresentanteId(string idRepresentante)
        {
            return await GetRepresentante(idRepresentante);
        }

        #endregion

        #region "Transportadora"

        /// <summary>
        /// Like Representante, Transportadora has no full-list route, only the incremental and
        /// by-id actions.
        /// </summary>
        [HttpGet]
        [Route("Transportadora/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetTransportadoraSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return await GetTransportadora(dataSincronizacao, dataAtual);
        }

        [HttpGet]
        [Route("Transportadora/Id/{idTransportadora}")]
        public async Task<IActionResult> GetTransportadoraId(string idTransportadora)
        {
            return await GetTransportadora(idTransportadora);
        }

        #endregion

        #region "Tabela Preco"

        #endregion

    }
}

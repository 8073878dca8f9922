using System;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Flunt.Notifications;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;

namespace JallaVan.Api.Controllers
{
    [Route("api/[controller]")]
    public partial class ParametroController : Controller
    {
        private readonly IMediator _mediator;
        private readonly int sincronismoTolerancia;

        /// <summary>
        /// Controllers are built per request, so this constructor and its configuration read run on
        /// every call to any action here.
        /// </summary>
        public ParametroController(IConfiguration configuration, IMediator mediator)
        {
            _mediator = mediator;
            // A missing "Synchronism:ToleranceInMinutes" key gives null, which Convert.ToInt32
            // turns into 0. A non-numeric value throws FormatException while the controller is
            // being built, so every action on this controller fails, not just the synchronisation
            // ones.
            sincronismoTolerancia = Convert.ToInt32(configuration["Synchronism:ToleranceInMinutes"]);
        }

        #region "Estabelecimento"

        /// <summary>
        /// Every route here sits under "api/Parametro" through the [controller] token, so this one
        /// answers "api/Parametro/Estabelecimento".
        /// </summary>
        [HttpGet]
        [Route("Estabelecimento")]
        public async Task<IActionResult> GetEstabelecimento()
        {
            return null;
        }

        /// <summary>
        /// Both dates are bound from path segments, so clients must send them in a form DateTime
        /// can parse and that holds no "/". A value that fails to bind leaves the default
        /// DateTime.MinValue unless model state is checked.
        /// </summary>
        [HttpGet]
        [Route("Estabelecimento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetEstabelecimentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        /// <summary>
        /// The literal "Id" segment plus one value makes three segments after the entity name. The
        /// synchronisation route has only two, so the two templates never match the same path.
        /// </summary>
        [HttpGet]
        [Route("Estabelecimento/Id/{idEstabelecimento}")]
        public async Task<IActionResult> GetEstabelecimentoId(string idEstabelecimento)
        {
            return null;
        }

        #endregion

        #region "Modelo Documento"

        [HttpGet]
        [Route("ModeloDocumento")]
        public async Task<IActionResult> GetModeloDocumento()
        {
            return null;
        }

        [HttpGet]
        [Route("ModeloDocumento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetModeloDocumentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("ModeloDocumento/Id/{idModeloDocumento}")]
        public async Task<IActionResult> GetModeloDocumentoId(string idModeloDocumento)
        {
            return null;
        }

        #endregion

        #region "Etapa pedido"

        [HttpGet]
        [Route("EtapaPedido")]
        public async Task<IActionResult> GetEtapaPedido()
        {
            return null;
        }

        [HttpGet]
        [Route("EtapaPedido/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetEtapaPedidoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("EtapaPedido/Id/{idEtapaPedido}")]
        public async Task<IActionResult> GetEtapaPedidoId(string idEtapaPedido)
        {
            return null;
        }

        #endregion

        #region "Situacao Pedido Item"

        [HttpGet]
        [Route("SituacaoPedidoItem")]
        public async Task<IActionResult> GetSituacaoPedidoItem()
        {
            return null;
        }

        [HttpGet]
        [Route("SituacaoPedidoItem/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetSituacaoPedidoItemSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("SituacaoPedidoItem/Id/{idSituacaoPedidoItem}")]
        public async Task<IActionResult> GetSituacaoPedidoItemId(string idSituacaoPedidoItem)
        {
            return null;
        }

        #endregion

        #region "Condicao Pagamento"

        [HttpGet]
        [Route("CondicaoPagamento")]
        public async Task<IActionResult> GetCondicaoPagamento()
        {
            return null;
        }

        [HttpGet]
        [Route("CondicaoPagamento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetCondicaoPagamentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("CondicaoPagamento/Id/{idCondicaoPagamento}")]
        public async Task<IActionResult> GetCondicaoPagamentoId(string idCondicaoPagamento)
        {
            return null;
        }

        #endregion

        #region "Modelo Documento Condicao Pagamento"

        [HttpGet]
        [Route("ModeloDocumentoCondicaoPagamento")]
        public async Task<IActionResult> GetModeloDocumentoCondicaoPagamento()
        {
            return null;
        }

        [HttpGet]
        [Route("ModeloDocumentoCondicaoPagamento/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetModeloDocumentoCondicaoPagamentoSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        /// <summary>
        /// This lookup is keyed by the document model identifier rather than by a payment-term
        /// identifier, matching the route parameter name.
        /// </summary>
        [HttpGet]
        [Route("ModeloDocumentoCondicaoPagamento/Id/{idModeloDocumento}")]
        public async Task<IActionResult> GetModeloDocumentoCondicaoPagamentoId(string idModeloDocumento)
        {
            return null;
        }

        #endregion

        #region "UF"

        [HttpGet]
        [Route("Uf")]
        public async Task<IActionResult> GetUf()
        {
            return null;
        }

        /// <summary>
        /// The same two-segment date template is repeated for every entity. Keep the date route and
        /// the "Id" route at different segment counts when adding entities, so routing stays
        /// unambiguous.
        /// </summary>
        [HttpGet]
        [Route("Uf/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetUfSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("Uf/Id/{idUf}")]
        public async Task<IActionResult> GetUfId(string idUf)
        {
            return null;
        }

        #endregion

        #region "Municipio"

        [HttpGet]
        [Route("Municipio")]
        public async Task<IActionResult> GetMunicipio()
        {
            return null;
        }

        [HttpGet]
        [Route("Municipio/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetMunicipioSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        /// <summary>
        /// The single segment after "Id" is bound as a state identifier here, not a city
        /// identifier.
        /// </summary>
        [HttpGet]
        [Route("Municipio/Id/{idUf}")]
        public async Task<IActionResult> GetMunicipioId(string idUf)
        {
            return null;
        }

        /// <summary>
        /// This route is told apart from the one above only by its extra segment:
        /// "Municipio/Id/{idUf}/{idMunicipio}" needs both values. The method name differs because
        /// both handlers take string identifiers and cannot share a name with different parameter
        /// lists of the same meaning.
        /// </summary>
        [HttpGet]
        [Route("Municipio/Id/{idUf}/{idMunicipio}")]
        public async Task<IActionResult> GetMunicipioId2(string idUf, string idMunicipio)
        {
            return null;
        }

        #endregion

        #region "Fornecedor"

        [HttpGet]
        [Route("Fornecedor")]
        public async Task<IActionResult> GetFornecedor()
        {
            return null;
        }

        [HttpGet]
        [Route("Fornecedor/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetFornecedorSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("Fornecedor/Id/{idFornecedor}")]
        public async Task<IActionResult> GetFornecedorId(string idFornecedor)
        {
            return null;
        }

        #endregion

        #region "Representante"

        [HttpGet]
        [Route("Representante/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetRepresentanteSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("Representante/Id/{idRepresentante}")]
        public async Task<IActionResult> GetRepresentanteId(string idRepresentante)
        {
            return null;
        }

        #endregion

        #region "Transportadora"

        [HttpGet]
        [Route("Transportadora/{dataSincronizacao}/{dataAtual}")]
        public async Task<IActionResult> GetTransportadoraSincronizacao(
            DateTime dataSincronizacao,
            DateTime dataAtual)
        {
            return null;
        }

        [HttpGet]
        [Route("Transportadora/Id/{idTransportadora}")]
        public async Task<IActionResult> GetTransportadoraId(string idTransportadora)
        {
            return null;
        }

        #endregion

        #region "Tabela Preco"

        #endregion

    }
}

using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using JallaVan.Domain.Dtos;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Threading.Tasks;

namespace JallaVan.Api.Controllers
{
    public partial class ParametroController : Controller
    {
        #region Fornecedor

        /// <summary>
        /// Obtém uma lista de fornecedores a partir de uma data.
        /// </summary>                
        /// <param name="dataSincronizacao">Data para a qual deseja obter os fornecedores cadastrados no sistema</param>         
        /// <param name="dataAtual">Data atual utilizada no cálculo da tolerância de sincronismo</param>
        /// <returns>Lista de fornecedores</returns>
        /// <remarks>Caso a dataSincronizacao seja igual a DateTime.MinValue, o sistema retornará todos os fornecedores cadastrados no repositório independente da data em que foram criados.</remarks>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{dataSincronizacao:datetime}/Fornecedor")]
        [Authorize(Policy = "Integration")]        
        [ProducesResponseType(typeof(ListDto<FornecedorDto>), StatusCodes.Status200OK)]        
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetFornecedor(DateTime dataSincronizacao, DateTime dataAtual)
        {
            DateTime data;                     

            // The window start is moved back by the client's clock offset plus the tolerance, so
            // records written just before the client's last sync are sent again rather than
            // missed. For example, with a tolerance of 10 minutes and a client clock 5 minutes
            // ahead of the server, the offset is (Now + 5 + 10) − Now = 15 minutes, and a sync
            // date of 12:00 becomes 11:45. If the client clock runs behind by more than the
            // tolerance, the offset is negative and the start moves later instead. DateTime.Now is
            // server local time, so dataAtual is assumed to be on the same clock basis.
            data = AjustarDataSincronizacao(dataSincronizacao, dataAtual);                        

            Response response;

            try
            {
                // The query receives the already corrected date, not the date the client sent.
                response = await _mediator.Send(new QueryFornecedor(data));
            }
            catch (Exception e)
            {
                // The exception is logged here and then rethrown with "throw;", which keeps the
                // original stack trace. The framework turns it into the documented 500 response.
                Log.AddLog(e);
                throw;
            }
            
            // A null response from the handler becomes 204 No Content. Otherwise only
            // response.Value is serialized, not the Response wrapper, which matches the 200 types
            // declared above.
            return (response != null) ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Obtém um fornecedor específico a partir da chave.
        /// </summary>        
        /// <param name="idFornecedor">Identificador único do fornecedor</param>         
        /// <returns>Fornecedor</returns>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{idFornecedor}/Fornecedor")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(ListDto<FornecedorDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetFornecedor(string idFornecedor)
        {            
            Response response;

            try
            {
                // DateTime.MinValue is passed so the date imposes no limit and only the key
                // selects the record.
                response = await _mediator.Send(new QueryFornecedor(DateTime.MinValue, idFornecedor));
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return (response != null) ? Ok(response.Value) : NoContent();
        }

        #endregion

        #region Representante

        /// <summary>
        /// Obtém todos os representantes cadastrados.
        /// </summary>
        /// <returns>Lista de representantes</returns>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("Representante")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(ListDto<RepresentanteDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetRepresentante()
        {
            Response response;

            try
            {
                // DateTime.MinValue with a null key asks for every record, whatever its date.
                response = await _mediator.Send(new QueryRepresentante(DateTime.MinValue, null));
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return (response != null) ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Obtém uma lista de representantes a partir de uma data.
        /// </summary>                
        /// <param name="dataSincronizacao">Data para a qual deseja obter os representanes cadastrados no sistema</param>         
        /// <param name="dataAtual">Data atual utilizada no cálculo da tolerância de sincronismo</param>
        /// <returns>Lista de representantes</returns>
        /// <remarks>Caso a dataSincronizacao seja igual a DateTime.MinValue, o sistema retornará todos os representantes cadastrados no repositório independente da data em que foram criados.</remarks>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{dataSincronizacao:datetime}/Representante")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(ListDto<RepresentanteDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetRepresentante(DateTime dataSincronizacao, DateTime dataAtual)
        {
            DateTime data;

            // This uses the same correction as the supplier sync: start = dataSincronizacao −
            // ((dataAtual + tolerance minutes) − server Now). For example, if the tolerance is 10
            // and the clocks agree, the start moves back 10 minutes.
            data = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            Response response;

            try
            {
                response = await _mediator.Send(new QueryRepresentante(data));
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown unchanged, so the caller still gets a
                // 500.
                Log.AddLog(e);
                throw;
            }

            // A null response from the handler means 204. Otherwise only the Value is returned.
            return (response != null) ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Obtém um representante específico a partir da chave.
        /// </summary>        
        /// <param name="idRepresentante">Identificador único do representante</param>         
        /// <returns>Representante</returns>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{idRepresentante}/Representante")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(RepresentanteDto), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetRepresentante(string idRepresentante)
        {
            Response response;

            try
            {
                // The date is fixed at MinValue so that only the key filters the result.
                response = await _mediator.Send(new QueryRepresentante(DateTime.MinValue, idRepresentante));
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return (response != null) ? Ok(response.Value) : NoContent();
        }

        #endregion

        #region Transportadora

        /// <summary>
        /// Obtém todas as transportadoras cadastradas.
        /// </summary>
        /// <returns>Lista de transportadoras</returns>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("Transportadora")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(ListDto<TransportadoraDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetTransportadora()
        {
            Response response;

            try
            {
                // DateTime.MinValue with a null key returns all carriers, whatever their date.
                response = await _mediator.Send(new QueryTransportadora(DateTime.MinValue, null));
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return (response != null) ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Obtém uma lista de transportadoras a partir de uma data.
        /// </summary>                
        /// <param name="dataSincronizacao">Data para a qual deseja obter as transportadoras cadastradas no sistema</param>         
        /// <param name="dataAtual">Data atual utilizada no cálculo da tolerância de sincronismo</param>
        /// <returns>Lista de transportadoras</returns>
        /// <remarks>Caso a dataSincronizacao seja igual a DateTime.MinValue, o sistema retornará todos as transportadoras cadastradas no repositório independente da data em que foram criados.</remarks>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{dataSincronizacao:datetime}/Transportadora")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(ListDto<TransportadoraDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetTransportadora(DateTime dataSincronizacao, DateTime dataAtual)
        {
            DateTime data;

            // This uses the same tolerance and clock-offset correction as the other date-based
            // syncs. A client clock that is ahead widens the window, and one that is behind by
            // more than the tolerance narrows it.
            data = AjustarDataSincronizacao(dataSincronizacao, dataAtual);

            Response response;

            try
            {
                response = await _mediator.Send(new QueryTransportadora(data));
            }
            catch (Exception e)
            {
                // The exception is logged before it is rethrown with its original stack trace.
                Log.AddLog(e);
                throw;
            }

            // A null response from the handler means 204. Otherwise only the Value is returned.
            return (response != null) ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Obtém uma transportadora específica a partir da chave.
        /// </summary>        
        /// <param name="idTransportadora">Identificador único da transportadora</param>         
        /// <returns>Transportadora</returns>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{idTransportadora}/Transportadora")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(TransportadoraDto), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetTransportadora(string idTransportadora)
        {
            Response response;

            try
            {
                // The date is fixed at MinValue so that only the key filters the result.
                response = await _mediator.Send(new QueryTransportadora(DateTime.MinValue, idTransportadora));
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return (response != null) ? Ok(response.Value) : NoContent();
        }

        #endregion

        #region Tabela de Preco

        /// <summary>
        /// Obtém todas as tabelas de preco cadastradas.
        /// </summary>
        /// <returns>Lista de tabelas de preco</returns>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("TabelaPreco")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(ListDto<TabelaPrecoDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetTabelaPreco()
        {
            Response response;

            try
            {
                // DateTime.MinValue with a null key returns all price tables, whatever their date.
                response = await _mediator.Send(new QueryTabelaPreco(DateTime.MinValue, null));
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return (response != null) ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Obtém uma lista de tabelas de preco a partir de uma data.
        /// </summary>                
        /// <param name="dataSincronizacao">Data para a qual deseja obter as tabelas de preco cadastradas no sistema</param>         
        /// <param name="dataAtual">Data atual utilizada no cálculo da tolerância de sincronismo</param>
        /// <returns>Lista de tabelas de preco</returns>
        /// <remarks>Caso a dataSincronizacao seja igual a DateTime.MinValue, o sistema retornará todos as tabelas de preco cadastradas no repositório independente da data em que foram criados.</remarks>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{dataSincronizacao:datetime}/TabelaPreco")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(ListDto<TabelaPrecoDto>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]        
        public async Task<IActionResult> GetTabelaPreco(DateTime dataSincronizacao, DateTime dataAtual)
        {
            DateTime data;

            // This uses the same correction as the other syncs: start = dataSincronizacao −
            // ((dataAtual + tolerance) − Now). For example, with a tolerance of 10, a client 2
            // minutes behind gives an offset of 8 minutes.
            data = AjustarDataSincronizacao(dataSincronizacao, dataAtual);            

            Response response;

            try
            {
                response = await _mediator.Send(new QueryTabelaPreco(data));
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown, so the failure still reaches the
                // caller as a 500.
                Log.AddLog(e);
                throw;
            }

            // A null response from the handler means 204. Otherwise only the Value is returned.
            return (response != null) ? Ok(response.Value) : NoContent();
        }

        /// <summary>
        /// Obtém uma tabela de preco específica a partir da chave.
        /// </summary>        
        /// <param name="idTabelaPreco">Identificador único da tabela de preco</param>         
        /// <returns>Tabela de Preco</returns>
        /// <response code="200">Consulta realizada com sucesso, verificar o campo data para saber se há registro</response>
        /// <response code="204">Consulta realizada com sucesso, porém não houve registros para este parâmetro</response>
        /// <response code="500">Falha no serviço</response>
        [HttpGet("{idTabelaPreco}/TabelaPreco")]
        [Authorize(Policy = "Integration")]
        [ProducesResponseType(typeof(TabelaPrecoDto), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status204NoContent)]
        [ProducesResponseType(typeof(Response), StatusCodes.Status500InternalServerError)]
        public async Task<IActionResult> GetTabelaPreco(string idTabelaPreco)
        {
            Response response;

            try
            {
                // The date is fixed at MinValue so that only the key filters the result.
                response = await _mediator.Send(new QueryTabelaPreco(DateTime.MinValue, idTabelaPreco));
            }
            catch (Exception e)
            {
                Log.AddLog(e);
                throw;
            }

            return (response != null) ? Ok(response.Value) : NoContent();
        }

        #endregion                     
    }
}

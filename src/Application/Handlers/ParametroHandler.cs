using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JallaVan.Application.Core;
using JallaVan.Application.Requests;
using JallaVan.Application.Requests.Parametro;
using MediatR;
using Microsoft.Data.Sqlite;

namespace JallaVan.Application.Handlers
{
    /// <summary>
    /// Reads every parameter table through one query: a null Response when no row matches.
    /// </summary>
    public class ParametroHandler :
        IRequestHandler<QueryEstabelecimento, Response>,
        IRequestHandler<QueryModeloDocumento, Response>,
        IRequestHandler<QueryEtapaPedido, Response>,
        IRequestHandler<QuerySituacaoPedidoItem, Response>,
        IRequestHandler<QueryCondicaoPagamento, Response>,
        IRequestHandler<QueryModeloDocumentoCondicaoPagamento, Response>,
        IRequestHandler<QueryUf, Response>,
        IRequestHandler<QueryMunicipio, Response>,
        IRequestHandler<QueryFornecedor, Response>,
        IRequestHandler<QueryRepresentante, Response>,
        IRequestHandler<QueryTransportadora, Response>,
        IRequestHandler<QueryTabelaPreco, Response>,
        IRequestHandler<QueryClassificacao, Response>,
        IRequestHandler<QueryCategoriaProduto, Response>,
        IRequestHandler<QueryUnidadeMedida, Response>,
        IRequestHandler<QueryTipoFrete, Response>,
        IRequestHandler<QueryConfiguracao, Response>,
        IRequestHandler<QueryIcmsOrigemDestino, Response>,
        IRequestHandler<QueryNcmMvaOriginal, Response>
    {
        private readonly SqliteConnection _connection;

        public ParametroHandler(SqliteConnection connection)
        {
            _connection = connection;
        }

        public Task<Response> Handle(QueryEstabelecimento request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryModeloDocumento request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryEtapaPedido request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QuerySituacaoPedidoItem request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryCondicaoPagamento request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryModeloDocumentoCondicaoPagamento request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryUf request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryMunicipio request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryFornecedor request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryRepresentante request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryTransportadora request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryTabelaPreco request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryClassificacao request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryCategoriaProduto request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryUnidadeMedida request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryTipoFrete request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryConfiguracao request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryIcmsOrigemDestino request, CancellationToken cancellationToken) => Consultar(request);
        public Task<Response> Handle(QueryNcmMvaOriginal request, CancellationToken cancellationToken) => Consultar(request);

        private Task<Response> Consultar(QueryParametro query)
        {
            var command = _connection.CreateCommand();
            command.CommandText = $"SELECT * FROM {query.Tabela} WHERE data_alteracao >= @data";
            command.Parameters.AddWithValue("@data", query.DataSincronizacao.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (var (coluna, valor) in query.Chaves.Where(chave => chave.Valor != null))
            {
                command.CommandText += $" AND {coluna} = @{coluna}";
                command.Parameters.AddWithValue("@" + coluna, valor);
            }

            var linhas = command.Linhas();
            return Task.FromResult(linhas.Count == 0 ? null : new Response(linhas));
        }
    }
}

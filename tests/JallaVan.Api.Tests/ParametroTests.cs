using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace JallaVan.Api.Tests
{
    public class ParametroTests
    {
        private const string Formato = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Each entity: the insert of a row changed now (@p0, key 1) and one changed ten days ago
        /// (@p1, key 2), then its full-read, sync ({d}, {a}; a {d} of DateTime.MinValue reads every
        /// row) and by-key routes (the old row).
        /// </summary>
        public static IEnumerable<object[]> Entidades() => new[]
        {
            Entidade("estabelecimento", new[] { "Estabelecimento" }, new[] { "Estabelecimento/{d}/{a}" }, new[] { "Estabelecimento/Id/2" }),
            Entidade("modelo_documento", new[] { "ModeloDocumento" }, new[] { "ModeloDocumento/{d}/{a}" }, new[] { "ModeloDocumento/Id/2", "ModeloDocumento/2" }),
            Entidade("etapa_pedido", new[] { "EtapaPedido", "EtapaPedido/Todos" }, new[] { "EtapaPedido/{d}/{a}" }, new[] { "EtapaPedido/Id/2", "EtapaPedido/2" }),
            Entidade("situacao_pedido_item", new[] { "SituacaoPedidoItem", "SituacaoPedidoItem/Todos" }, new[] { "SituacaoPedidoItem/{d}/{a}" }, new[] { "SituacaoPedidoItem/Id/2", "SituacaoPedidoItem/2" }),
            Entidade("condicao_pagamento", new[] { "CondicaoPagamento", "CondicaoPagamento/Todos" }, new[] { "CondicaoPagamento/{d}/{a}" }, new[] { "CondicaoPagamento/Id/2", "CondicaoPagamento/2" }),
            new object[] { "INSERT INTO modelo_documento_condicao_pagamento VALUES (1, 1, @p0), (2, 1, @p1)",
                new[] { "ModeloDocumentoCondicaoPagamento" }, new[] { "ModeloDocumentoCondicaoPagamento/{d}/{a}" }, new[] { "ModeloDocumentoCondicaoPagamento/Id/2" } },
            new object[] { "INSERT INTO uf VALUES ('SP', 'São Paulo', @p0), ('MG', 'Minas Gerais', @p1)",
                new[] { "Uf" }, new[] { "Uf/{d}/{a}" }, new[] { "Uf/Id/MG" } },
            new object[] { "INSERT INTO municipio VALUES ('SP', '1', 'São Paulo', @p0), ('MG', '2', 'Belo Horizonte', @p1)",
                new[] { "Municipio" }, new[] { "Municipio/{d}/{a}" }, new[] { "Municipio/Id/MG", "Municipio/Id/MG/2" } },
            Entidade("fornecedor", new[] { "Fornecedor" }, new[] { "Fornecedor/{d}/{a}", "{d}/Fornecedor?dataAtual={a}" }, new[] { "Fornecedor/Id/2", "2/Fornecedor" }),
            Entidade("representante", new[] { "Representante" }, new[] { "Representante/{d}/{a}", "{d}/Representante?dataAtual={a}" }, new[] { "Representante/Id/2", "2/Representante" }),
            Entidade("transportadora", new[] { "Transportadora" }, new[] { "Transportadora/{d}/{a}", "{d}/Transportadora?dataAtual={a}" }, new[] { "Transportadora/Id/2", "2/Transportadora" }),
            Entidade("tabela_preco", new[] { "TabelaPreco" }, new[] { "{d}/TabelaPreco?dataAtual={a}" }, new[] { "2/TabelaPreco" }),
            Entidade("classificacao", new[] { "classificacoes" }, new[] { "classificacoes/datas/{d}?dataAtual={a}" }, new[] { "classificacoes/ids/2" }),
            Entidade("categoria_produto", new[] { "CategoriaProduto" }, new[] { "CategoriaProduto/{d}/{a}" }, new[] { "CategoriaProduto/Id/2" }),
            Entidade("unidade_medida", new[] { "UnidadeMedida" }, new[] { "UnidadeMedida/{d}/{a}" }, new[] { "UnidadeMedida/Id/2" }),
            Entidade("tipo_frete", new[] { "TipoFrete" }, new[] { "TipoFrete/{d}/{a}" }, new[] { "TipoFrete/Id/2" }),
            new object[] { "INSERT INTO configuracao VALUES ('a', '1', @p0), ('b', '2', @p1)",
                new[] { "Configuracao" }, new string[0], new string[0] },
            new object[] { "INSERT INTO icms_origem_destino VALUES ('SP', 'MG', 12, @p0), ('MG', 'SP', 18, @p1)",
                new[] { "icmsorigemdestino" }, new[] { "icmsorigemdestino/datas/{d}?dataAtual={a}" }, new[] { "icmsorigemdestino/ufs/MG/ufs/SP" } },
            new object[] { "INSERT INTO ncm_mva_original VALUES ('1', 1, 0, 'SP', 35, @p0), ('2', 1, 0, 'MG', 40, @p1)",
                new[] { "ncmmvaoriginal" }, new[] { "ncmmvaoriginal/datas/{d}?dataAtual={a}" }, new[] { "ncmmvaoriginal/ncms/2/estabelecimentos/1/excecoes-fiscais/0/ufs/MG" } },
        };

        private static object[] Entidade(string tabela, string[] completas, string[] sincronizacoes, string[] chaves) =>
            new object[] { $"INSERT INTO {tabela} VALUES (1, 'nova', @p0), (2, 'antiga', @p1)", completas, sincronizacoes, chaves };

        [Theory]
        [MemberData(nameof(Entidades))]
        public async Task EveryRouteAnswersFromItsTable(string insert, string[] completas, string[] sincronizacoes, string[] chaves)
        {
            using var api = new Api();
            var agora = DateTime.Now;
            var nova = agora.ToString(Formato);
            var antiga = agora.AddDays(-10).ToString(Formato);
            api.Executar(insert, nova, antiga);
            var client = await api.ClienteAutenticado();

            foreach (var rota in completas)
                Assert.Equal(2, (await Linhas(client, rota)).Length);
            foreach (var rota in sincronizacoes)
            {
                var linhas = await Linhas(client, rota.Replace("{d}", Data(agora.AddDays(-1))).Replace("{a}", Data(agora)));
                Assert.Equal(nova, Assert.Single(linhas).GetProperty("data_alteracao").GetString());
                Assert.Equal(2, (await Linhas(client, rota.Replace("{d}", Data(DateTime.MinValue)).Replace("{a}", Data(agora)))).Length);
            }
            foreach (var rota in chaves)
                Assert.Equal(antiga, Assert.Single(await Linhas(client, rota)).GetProperty("data_alteracao").GetString());
        }

        [Fact]
        public async Task SyncTakesBackRowsChangedWithinTheToleranceOnly()
        {
            using var api = new Api();
            var sincronizacao = DateTime.Now.AddHours(-1);
            api.Executar("INSERT INTO uf VALUES ('SP', 'dentro', @p0), ('MG', 'fora', @p1)",
                sincronizacao.AddMinutes(-3).ToString(Formato), sincronizacao.AddMinutes(-10).ToString(Formato));
            var client = await api.ClienteAutenticado();

            var linhas = await Linhas(client, $"Uf/{Data(sincronizacao)}/{Data(DateTime.Now)}");

            Assert.Equal("dentro", Assert.Single(linhas).GetProperty("descricao").GetString());
        }

        [Fact]
        public async Task UnknownKeyGives204()
        {
            using var api = new Api();
            api.Executar("INSERT INTO uf VALUES ('SP', 'São Paulo', '2026-01-01 00:00:00')");
            var client = await api.ClienteAutenticado();

            var response = await client.GetAsync("api/Parametro/Uf/Id/XX");

            Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
        }

        [Fact]
        public async Task ControllerRouteAloneIsNoAction()
        {
            using var api = new Api();
            var client = await api.ClienteAutenticado();

            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("api/Parametro")).StatusCode);
        }

        [Fact]
        public async Task FailingQueryGives500AndIsLogged()
        {
            using var api = new Api();
            var client = await api.ClienteAutenticado();
            api.Executar("DROP TABLE tipo_frete");
            var log = Path.Combine(AppContext.BaseDirectory, "log.txt");
            var antes = File.Exists(log) ? File.ReadAllText(log).Length : 0;

            var response = await client.GetAsync("api/Parametro/TipoFrete");

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("no such table: tipo_frete", File.ReadAllText(log).Substring(antes));
        }

        private static string Data(DateTime data) => data.ToString("yyyy-MM-ddTHH:mm:ss");

        private static async Task<JsonElement[]> Linhas(HttpClient client, string rota)
        {
            var response = await client.GetAsync("api/Parametro/" + rota);
            Assert.True(response.StatusCode == HttpStatusCode.OK, $"{rota}: {response.StatusCode}");
            return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.EnumerateArray().ToArray();
        }
    }
}

using System;
using JallaVan.Application.Core;
using MediatR;

namespace JallaVan.Application.Requests
{
    /// <summary>
    /// A read of one parameter table: the rows changed at or after DataSincronizacao
    /// (DateTime.MinValue: all) and, for each key whose value is not null, only the rows with it.
    /// </summary>
    public abstract class QueryParametro : IRequest<Response>
    {
        protected QueryParametro(string tabela, DateTime dataSincronizacao, params (string Coluna, string Valor)[] chaves)
        {
            Tabela = tabela;
            DataSincronizacao = dataSincronizacao;
            Chaves = chaves;
        }

        public string Tabela { get; }

        public DateTime DataSincronizacao { get; }

        public (string Coluna, string Valor)[] Chaves { get; }
    }

    public class QueryEstabelecimento : QueryParametro
    {
        public QueryEstabelecimento(DateTime dataSincronizacao, string idEstabelecimento)
            : base("estabelecimento", dataSincronizacao, ("id_estabelecimento", idEstabelecimento)) { }
    }

    public class QueryModeloDocumento : QueryParametro
    {
        public QueryModeloDocumento(DateTime dataSincronizacao, string idModeloDocumento)
            : base("modelo_documento", dataSincronizacao, ("id_modelo_documento", idModeloDocumento)) { }
    }

    public class QueryEtapaPedido : QueryParametro
    {
        public QueryEtapaPedido(DateTime dataSincronizacao, string idEtapaPedido)
            : base("etapa_pedido", dataSincronizacao, ("id_etapa_pedido", idEtapaPedido)) { }
    }

    public class QuerySituacaoPedidoItem : QueryParametro
    {
        public QuerySituacaoPedidoItem(DateTime dataSincronizacao, string idSituacaoPedidoItem)
            : base("situacao_pedido_item", dataSincronizacao, ("id_situacao_pedido_item", idSituacaoPedidoItem)) { }
    }

    public class QueryCondicaoPagamento : QueryParametro
    {
        public QueryCondicaoPagamento(DateTime dataSincronizacao, string idCondicaoPagamento)
            : base("condicao_pagamento", dataSincronizacao, ("id_condicao_pagamento", idCondicaoPagamento)) { }
    }

    public class QueryModeloDocumentoCondicaoPagamento : QueryParametro
    {
        public QueryModeloDocumentoCondicaoPagamento(DateTime dataSincronizacao, string idModeloDocumento)
            : base("modelo_documento_condicao_pagamento", dataSincronizacao, ("id_modelo_documento", idModeloDocumento)) { }
    }

    public class QueryUf : QueryParametro
    {
        public QueryUf(DateTime dataSincronizacao, string idUf)
            : base("uf", dataSincronizacao, ("id_uf", idUf)) { }
    }

    public class QueryMunicipio : QueryParametro
    {
        public QueryMunicipio(DateTime dataSincronizacao, string idUf, string idMunicipio)
            : base("municipio", dataSincronizacao, ("id_uf", idUf), ("id_municipio", idMunicipio)) { }
    }

    public class QueryFornecedor : QueryParametro
    {
        public QueryFornecedor(DateTime dataSincronizacao, string idFornecedor = null)
            : base("fornecedor", dataSincronizacao, ("id_fornecedor", idFornecedor)) { }
    }

    public class QueryRepresentante : QueryParametro
    {
        public QueryRepresentante(DateTime dataSincronizacao, string idRepresentante = null)
            : base("representante", dataSincronizacao, ("id_representante", idRepresentante)) { }
    }

    public class QueryTransportadora : QueryParametro
    {
        public QueryTransportadora(DateTime dataSincronizacao, string idTransportadora = null)
            : base("transportadora", dataSincronizacao, ("id_transportadora", idTransportadora)) { }
    }

    public class QueryTabelaPreco : QueryParametro
    {
        public QueryTabelaPreco(DateTime dataSincronizacao, string idTabelaPreco = null)
            : base("tabela_preco", dataSincronizacao, ("id_tabela_preco", idTabelaPreco)) { }
    }

    public class QueryClassificacao : QueryParametro
    {
        public QueryClassificacao(DateTime dataSincronizacao, string idClassificacao = null)
            : base("classificacao", dataSincronizacao, ("id_classificacao", idClassificacao)) { }
    }

    public class QueryIcmsOrigemDestino : QueryParametro
    {
        public QueryIcmsOrigemDestino(DateTime dataSincronizacao, string ufOrigem, string ufDestino)
            : base("icms_origem_destino", dataSincronizacao, ("uf_origem", ufOrigem), ("uf_destino", ufDestino)) { }
    }

    public class QueryNcmMvaOriginal : QueryParametro
    {
        public QueryNcmMvaOriginal(DateTime dataSincronizacao, string idNcm, string idEstabelecimento, string excecaoFiscal, string uf)
            : base("ncm_mva_original", dataSincronizacao,
                ("id_ncm", idNcm), ("id_estabelecimento", idEstabelecimento), ("excecao_fiscal", excecaoFiscal), ("uf", uf)) { }
    }
}

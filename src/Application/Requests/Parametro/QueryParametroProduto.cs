using System;

namespace JallaVan.Application.Requests.Parametro
{
    public class QueryCategoriaProduto : QueryParametro
    {
        public QueryCategoriaProduto(DateTime dataSincronizacao, string idCategoriaProduto = null)
            : base("categoria_produto", dataSincronizacao, ("id_categoria_produto", idCategoriaProduto)) { }
    }

    public class QueryUnidadeMedida : QueryParametro
    {
        public QueryUnidadeMedida(DateTime dataSincronizacao, string idUnidadeMedida = null)
            : base("unidade_medida", dataSincronizacao, ("id_unidade_medida", idUnidadeMedida)) { }
    }

    public class QueryTipoFrete : QueryParametro
    {
        public QueryTipoFrete(DateTime dataSincronizacao, string idTipoFrete = null)
            : base("tipo_frete", dataSincronizacao, ("id_tipo_frete", idTipoFrete)) { }
    }

    /// <summary>
    /// The settings: a null key reads them all.
    /// </summary>
    public class QueryConfiguracao : QueryParametro
    {
        public QueryConfiguracao(string chave)
            : base("configuracao", DateTime.MinValue, ("chave", chave)) { }
    }
}

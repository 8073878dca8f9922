namespace JallaVan.Domain.Dtos
{
    // Named by ParametroController's response documentation only.
    public class ListDto<T> { }

    public class FornecedorDto { }

    public class RepresentanteDto { }

    public class TransportadoraDto { }

    public class TabelaPrecoDto { }
}

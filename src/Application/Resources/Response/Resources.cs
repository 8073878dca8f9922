namespace JallaVan.Application.Resources.Response
{
    // Named by ParametroController's response documentation only.
    public class ClassificacaoResource { }

    public class IcmsOrigemDestinoResource { }

    public class NcmMvaOriginalResource { }
}

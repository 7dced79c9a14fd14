using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DCR_e.Registros.Campos
{
    /// <summary>Base dos campos de lista do DCR-e (EnumUm, EnumSimNaoDCRE...): guardam o valor escolhido e o escrevem pelo seu ToString.</summary>
    public abstract class String : Campo
    {
    }
}

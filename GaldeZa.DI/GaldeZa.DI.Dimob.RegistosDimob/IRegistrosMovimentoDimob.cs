namespace GaldeZa.DI.Dimob.RegistosDimob
{
    /// <summary>Registro da Dimob que o header (DimobHeader) escreve depois de si.</summary>
    public interface IRegistrosMovimentoDimob : IRegistroDimob
    {
    }
}

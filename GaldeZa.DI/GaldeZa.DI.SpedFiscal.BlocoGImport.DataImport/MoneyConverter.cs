namespace GaldeZa.DI.SpedFiscal.BlocoGImport.DataImport
{
    /// <summary>O conversor de valores da importação do Bloco G, pelo namespace que o registro 5020 do retorno da FCI importa.</summary>
    public class MoneyConverter : GaldeZa.DI.SpedFiscal.BlocoGImport.MoneyConverter
    {
    }
}

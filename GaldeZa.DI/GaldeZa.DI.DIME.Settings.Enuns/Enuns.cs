/*
 * Integer-coded choices for a DIME declaration. IDimeStore exposes each enum here as a property,
 * except DemostrativoValorSaldoFundosEnum.
 */
namespace GaldeZa.DI.DIME.Settings.Enuns
{
    /// <summary>
    /// No member here has the value 0, so an enum field that was never assigned holds an undefined
    /// value rather than Normal.
    /// </summary>
    public enum TipoDeclaracaoDimeEnum
    {
        Normal=1,
        EncerramentoAtividades = 2,
        SaidaRegimeEstimativaFiscal  =3
    }
    
    
    /// <summary>
    /// Values start at 2 and skip numbers (2, 3, 7, 9). Casting an arbitrary int such as 4 gives a
    /// value that matches no member.
    /// </summary>
    public enum RegimeApuracaoDimeEnum
    {
        Normal= 2,
        Estimativa = 3,
        BaresRestaurantesSimilares = 7,
        ProdutorPrimario = 9        
    }
    
    public enum ApuracaoConsolidadaDimeEnum
    {
        NaoApuracaoconsolidada = 1,
        EstabelecimentoConsolidador = 2,
        EstabelecimentoConsolidado = 3
    }
    
    public enum TransferenciaCreditoPeriodoDimeEnum
    {
        NaoReservouNaoRecebeuCreditos = 1,
        ReservouCreditos = 2,
        RecebeuCredito = 3,
        ReservouRecebeuCreditos = 4
    }
    
    public enum PossuiMovimentoDimeEnum
    {
        SemMovimentoSemSaldos = 1,
        SemMovimentoComSaldos = 2,
        ComMovimento = 3
    }
    
    public enum SubstitutoTributarioDimeEnum
    {
        Sim = 1,
        Nao = 2,
        SubstituidoSolidario = 3
    }
    
    public enum EscritaContabilDimeEnum
    {
        SimEstabelecimentoPrincipal = 1,
        Nao = 2,
        SimDadosInformadosEstabelecimentoPrincipal = 3

    }

    /// <summary>
    /// Values 1 to 5 and 6 to 10 are two parallel groups with the same five steps, one group per
    /// fund. A member of the second group is its first-group counterpart plus 5, so FUMDESRecolher
    /// 5 pairs with FUNDOSOCIALRecolher 10.
    /// </summary>
    public enum DemostrativoValorSaldoFundosEnum
    {
        SomaValorFUMDES = 1,
        SaldoCredorFUMDESApuradoMesAnterior = 2,
        SomaValorFUMDESRelativoDevolucao = 3,
        SaldoCredorFUMDESMesSeguinteColuna = 4,
        FUMDESRecolher = 5,
        SomaValorFUNDOSOCIAL = 6,
        SaldoCredorFUNDOSOCIALApuradoMesAnterior = 7,
        SomaValorFUNDOSOCIALRelativoDevolucao = 8,
        SaldoCredorFUNDOSOCIALMesSeguinte = 9,
        FUNDOSOCIALRecolher = 10
        
    }


}

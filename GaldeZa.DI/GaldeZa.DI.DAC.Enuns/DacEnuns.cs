/*
 * Option codes for DAC settings: file purpose, period, activity closure, profit taxation,
 * inventory system and stock costing method.
 */
namespace GaldeZa.DI.DAC.Enuns
{
    public enum FinalidadeDacEnum
    {
        /// <summary>
        /// No explicit values, so Original is 0 and Retificadora 1; Mensal below is likewise 0.
        /// </summary>
        Original,
        Retificadora
    }

    public enum PeriodicidadeDacEnum
    {
        Mensal,
        Quadrimenstral,
        Anual
    }

    public enum EncerramentoAtividadesDacEnum
    {
        Sim = 1,
        Nao = 2
    }

    public enum FormaTributacaoLucroDacEnum
    {
        Presumido = 1,
        /// <summary>
        /// Takes the value after Presumido, so Real is 2.
        /// </summary>
        Real
    }

    public enum SistemaInventarioDacEnum
    {
        Anual = 1,
        Periodico = 2
    }

    public enum MetodoCalculoEstoqueDacEnum
    {
        CustoMedio = 1,
        Peps = 2
    };
}

using System;
using System.Collections.Generic;
using GaldeZa.DI.TabelasTemporarias;

namespace GaldeZa.DI.Lcdpr.Repositorio
{
    /// <summary>O fluxo de caixa (CashFlow) que a procedure GetRelCashFlow gera para o estabelecimento, o período e o modelo.</summary>
    public interface IRelCashFlow
    {
        List<CashFlow> GetAll(int estabelecimento, int matrizConsolidadora, DateTime dataInicial, DateTime dataFinal, int templatId);
    }
}

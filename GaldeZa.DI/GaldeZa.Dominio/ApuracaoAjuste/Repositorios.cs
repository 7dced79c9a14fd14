using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.ApuracaoAjustes;

namespace GaldeZa.Dominio.ApuracaoAjuste
{
    public interface ITodosOsAjustesDeApuracaoUF
    {
        /// <summary>O código da Sefaz do ajuste da apuração na UF; nulo quando o ajuste não tem código na UF.</summary>
        string ObterSefaz(string ajusteApuracao, string uf);
    }

    public interface ITodosOsAjustesDeApuracao
    {
        DI.ApuracaoAjustes.AjusteApuracao ObterPor(string ajusteApuracao);
    }

    /// <summary>Os códigos do ajuste por UF gravados na tabela AjusteApuracaoUF.</summary>
    public class TodosOsAjustesDeApuracaoUF : ITodosOsAjustesDeApuracaoUF
    {
        public string ObterSefaz(string ajusteApuracao, string uf) =>
            DBTaxOne.GetAll<AjusteApuracaoUF>(new KeyValuePair<string, object>(AjusteApuracaoUF.FieldsName.AjusteApuracaoID, ajusteApuracao),
                new KeyValuePair<string, object>(AjusteApuracaoUF.FieldsName.UF, uf)).FirstOrDefault()?.Sefaz;
    }

    /// <summary>Os ajustes da apuração gravados na tabela AjusteApuracao.</summary>
    public class TodosOsAjustesDeApuracao : ITodosOsAjustesDeApuracao
    {
        public DI.ApuracaoAjustes.AjusteApuracao ObterPor(string ajusteApuracao) =>
            DBTaxOne.GetAll<DI.ApuracaoAjustes.AjusteApuracao>(new KeyValuePair<string, object>(DI.ApuracaoAjustes.AjusteApuracao.FieldsName.ID, ajusteApuracao)).FirstOrDefault();
    }

    /// <summary>O indicador de operação (GaldeZa.DI.Sped.IndicadorOperacaoEnum) de um ajuste da apuração.</summary>
    public static class ExtensaoIndOperacao
    {
        // Os tipos de documento do SAP Business One de entrada e de saída, como a análise fiscal os separa.
        private static readonly int[] TiposDeEntrada = { 14, 16, 18, 20, 22 };
        private static readonly int[] TiposDeSaida = { 13, 15, 17, 19, 21 };
        // Os grupos do ajuste (4º caractere do código do E111) que debitam (outros débitos, estorno de créditos, débitos especiais) e que creditam.
        private static readonly string[] GruposDeDebito = { "0", "1", "5" };
        private static readonly string[] GruposDeCredito = { "2", "3", "4" };

        /// <summary>Pelo documento do ajuste: entrada ou saída; sem documento, pelo grupo do ajuste: débito é saída, crédito é entrada; senão, não definido.</summary>
        public static int ObterIndOperacaoPorTipoObjeto(int objType, string ajusteApuracao, int indApuracaoIcms, ITodosOsAjustesDeApuracao todosOsAjustesDeApuracao)
        {
            if (TiposDeEntrada.Contains(objType)) return (int)GaldeZa.DI.Sped.IndicadorOperacaoEnum.Entrada;
            if (TiposDeSaida.Contains(objType)) return (int)GaldeZa.DI.Sped.IndicadorOperacaoEnum.Saida;

            var grupo = todosOsAjustesDeApuracao?.ObterPor(ajusteApuracao)?.Grupo;
            if (GruposDeDebito.Contains(grupo)) return (int)GaldeZa.DI.Sped.IndicadorOperacaoEnum.Saida;
            if (GruposDeCredito.Contains(grupo)) return (int)GaldeZa.DI.Sped.IndicadorOperacaoEnum.Entrada;
            return (int)GaldeZa.DI.Sped.IndicadorOperacaoEnum.naoDefinido;
        }
    }
}

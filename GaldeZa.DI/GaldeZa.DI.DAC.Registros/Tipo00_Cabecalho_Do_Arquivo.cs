using System;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    /// <summary>
    /// Registro tipo 00 da DAC (Alagoas): o cabeçalho do arquivo, com a inscrição estadual (CACEAL) do declarante,
    /// a data e a hora da geração, a finalidade (1 original, 2 retificadora) e a periodicidade (1 mensal, 2 quadrimestral, 3 anual).
    /// </summary>
    public class Tipo00_Cabecalho_Do_Arquivo : RegistroDac
    {
        private readonly NumericoCodigoIdentificacaoDac _caceal = new NumericoCodigoIdentificacaoDac("INSCRICAO_ESTADUAL", 9);
        private readonly NumericoDataDac _dataGeracao = new NumericoDataDac("DATA_GERACAO");
        private readonly NumericoHoraDac _horaGeracao = new NumericoHoraDac("HORA_GERACAO");
        private readonly NumericoDac _finalidade = new NumericoDac("FINALIDADE");
        private readonly NumericoDac _periodicidade = new NumericoDac("PERIODICIDADE");

        public Tipo00_Cabecalho_Do_Arquivo(IParametroDac parametroDac) : base("00")
        {
            ParametroDac = parametroDac;
            AddField(_caceal);
            AddField(_dataGeracao);
            AddField(_horaGeracao);
            AddField(_finalidade);
            AddField(_periodicidade);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var agora = DateTime.Now;
            _caceal.Value = ParametroDac.Estabelecimento.IE;
            _dataGeracao.Value = agora;
            _horaGeracao.Value = agora;
            _finalidade.Value = (int)ParametroDac.FinalidadeArquivo + 1;
            _periodicidade.Value = (int)ParametroDac.Periodicidade + 1;
            AppendLine(stringBuilder);
        }
    }
}

/*
 * Builds the master record of type "00", which writes its own line and then the lines of the
 * records attached beneath it. The constructor registers the five fields, sets the three constant
 * values once and attaches the child records. Each Append call fills the CPF and name from the
 * first entry in ParametroDmaBa.Contabilistas, writes the master line and then has each attached
 * record append itself.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo00_Registro_Mestre : RegistroDmaBa
    {
        private readonly AlphaDmaBa _identificacaoArquivo = new AlphaDmaBa("IDENT_ARQUIVO", 5);
        private readonly AlphaDmaBa _informacaoPadraoFixa = new AlphaDmaBa("INF_PADRAO_FIXA", 1);
        private readonly NumericoCodigoIdentificacaoDmaBa _cpf = new NumericoCodigoIdentificacaoDmaBa("CPF", 11, true);
        private readonly AlphaDmaBa _nomeResponsavelDeclaracao = new AlphaDmaBa("NOME_RESPONSAVEL", 35);
        private readonly NumericoDmaBa _anoLayout = new NumericoDmaBa("ANO_LAYOUT", 4, true, true, 0);


        public Tipo00_Registro_Mestre(IEnumerable<RegistroDmaBaWithDefaults> registroEstabelecimentos) : base("00")
        {
            AddFields();
            SetFields();
            // The sequence is copied into a list of IRegistro once, so it is enumerated only at
            // construction.
            AddRecords(registroEstabelecimentos.ToList<IRegistro>());
        }

        private void SetFields()
        {
            _identificacaoArquivo.Value = "DMA";
            _informacaoPadraoFixa.Value = "O";
            _anoLayout.Value = 2010;

        }

        private void AddFields()
        {
            this.AddField(_identificacaoArquivo);
            this.AddField(_informacaoPadraoFixa);
            this.AddField(_cpf);
            this.AddField(_nomeResponsavelDeclaracao);
            this.AddField(_anoLayout);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // LINQ First throws if Contabilistas is empty, so at least one contabilista must be
            // configured before Append runs.
            var contabilista = ParametroDmaBa.Contabilistas.First();

            _cpf.Value = contabilista.Cpf;
            _nomeResponsavelDeclaracao.Value = contabilista.Nome;

            // The master line is written before the loop, so it precedes every child line in the
            // output.
            AppendLine(stringBuilder);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}

/*
 * Builds record type 21 of the DMA-BA output, one fixed-width line identifying the accountant
 * responsible for the declaration. The constructor registers the six fields once. Append reads the
 * first entry of ParametroDmaBa.Contabilistas, normalises its values into those fields, and writes
 * a single line. It always writes exactly one line, however many accountants are configured;
 * record 22 handles the per-accountant address lines.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo21_Identificacao_Responsavel_Pela_Declaracao : RegistroDmaBaWithDefaults
    {
        private readonly NumericoCodigoIdentificacaoDmaBa _numeroCrc = new NumericoCodigoIdentificacaoDmaBa("NR_CRC", 7, true);

        private readonly AlphaDmaBa _unidadeFederecaoCrc = new AlphaDmaBa("UF_CRC", 2);
        private readonly AlphaDmaBa _nomeContabilista = new AlphaDmaBa("NOME_CONTABILISTA", 35);
        private readonly AlphaDmaBa _tipoLogradouro = new AlphaDmaBa("TIPO_LOGRADOURO", 3);
        private readonly AlphaDmaBa _descricaoLogradouro = new AlphaDmaBa("DESC_LOGRADOURO", 30);
        private readonly AlphaDmaBa _unidadeFederecaoEndereco = new AlphaDmaBa("UF_ENDERECO", 2);

        public Tipo21_Identificacao_Responsavel_Pela_Declaracao() : base("21")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<NumericoCodigoIdentificacaoDmaBa>(_numeroCrc);
            AddField<AlphaDmaBa>(_unidadeFederecaoCrc);
            AddField<AlphaDmaBa>(_nomeContabilista);
            AddField<AlphaDmaBa>(_tipoLogradouro);
            AddField<AlphaDmaBa>(_descricaoLogradouro);
            AddField<AlphaDmaBa>(_unidadeFederecaoEndereco);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // First() throws InvalidOperationException when Contabilistas is empty, so at least
            // one accountant must be configured before this record is appended.
            var contabilista = ParametroDmaBa.Contabilistas.First();

            // The CRC is reduced to digits only (for example "BA-012345/O" becomes "012345")
            // before it goes into the 7-wide numeric field.
            _numeroCrc.Value = contabilista.Crc.SomenteNumeros();
            _unidadeFederecaoCrc.Value = contabilista.Uf;
            _nomeContabilista.Value = contabilista.Nome.NoSimbols().NoAccents();
            // The street type is fixed rather than read from the accountant. The literal is
            // exactly three characters, matching the field width of 3.
            _tipoLogradouro.Value = "AV ";
            _descricaoLogradouro.Value = contabilista.Endereco.NoSimbols().NoAccents();
            // The same state value fills both the CRC state and the address state fields.
            _unidadeFederecaoEndereco.Value = contabilista.Uf;

            // AppendLine is called only after every field value has been assigned, so the line
            // carries this accountant's data.
            AppendLine(stringBuilder);
        }
    }
}

/*
 * Builds the GIA-MS record with code "09". The record holds one date field followed by fourteen
 * numeric fields whose names follow the asset side of a balance sheet. The constructor passes the
 * code to RegistroGiaMs and then registers every field once, in a fixed sequence, through
 * AddFields. Append ignores its arguments: it sets each field's Value to null and then hands the
 * builder to the inherited AppendLine. What this record contributes therefore depends on how the
 * base class and the field types render a null value.
 */
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.GIA.GiaMS.TabelasExternasGiaMs;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class BalancoPatrimonialAtivo : RegistroGiaMs
    {
        /// <summary>
        /// Each field object is created once per instance and reused by every Append call; readonly
        /// fixes the object reference, not its Value, which Append reassigns.
        /// </summary>
        private readonly NumericoDataGiaMs _dataBalanco = new NumericoDataGiaMs("Gia_DataBalanco", true);
        /// <summary>
        /// All fourteen numeric fields share the same constructor arguments (15, true, true, 2) and
        /// differ only in their key string, so a change of format has to be repeated on each line.
        /// </summary>
        private readonly NumericoGiaMs _valorCirculante = new NumericoGiaMs("Gia_ValorCirculante", 15, true, true, 2);
        private readonly NumericoGiaMs _valorDisponibilidade = new NumericoGiaMs("Gia_ValorDisponibilidade", 15, true, true, 2);
        private readonly NumericoGiaMs _valorContasReceber = new NumericoGiaMs("Gia_ValorContasReceber", 15, true, true, 2);
        private readonly NumericoGiaMs _valorEstoqueMercadorias = new NumericoGiaMs("Gia_ValorEstoqueMercadorias", 15, true, true, 2);
        private readonly NumericoGiaMs _valorOutrosEstoques = new NumericoGiaMs("Gia_ValorOutrosEstoques", 15, true, true, 2);
        private readonly NumericoGiaMs _valorOutrasContasAtivoCirculante = new NumericoGiaMs("Gia_ValorOutrasContasAtivoCirculante", 15, true, true, 2);
        private readonly NumericoGiaMs _valorRealizavelLongoPrazo = new NumericoGiaMs("Gia_ValorRealizavelLongoPrazo", 15, true, true, 2);
        private readonly NumericoGiaMs _valorContasReceberLongoPrazo = new NumericoGiaMs("Gia_ValorContasReceberLongoPrazo", 15, true, true, 2);
        private readonly NumericoGiaMs _valorOutrasContasRealizavel = new NumericoGiaMs("Gia_ValorOutrasContasRealizavel", 15, true, true, 2);
        private readonly NumericoGiaMs _valorPermanente = new NumericoGiaMs("Gia_ValorPermante", 15, true, true, 2);
        private readonly NumericoGiaMs _valorInvestimentos = new NumericoGiaMs("Gia_ValorInvestimentos", 15, true, true, 2);
        private readonly NumericoGiaMs _valorImobilizado = new NumericoGiaMs("Gia_ValorImobilizado", 15, true, true, 2);
        private readonly NumericoGiaMs _valorDiferido = new NumericoGiaMs("Gia_ValorDiferido", 15, true, true, 2);
        private readonly NumericoGiaMs _valorTotalGeralAtivo = new NumericoGiaMs("Gia_ValorTotalGeralAtivo", 15, true, true, 2);

        /// <summary>
        /// The base receives "09" as this record's code, and AddFields runs here so every field is
        /// registered before the first Append.
        /// </summary>
        public BalancoPatrimonialAtivo() : base("09")
        {
            AddFields();
        }

        /// <summary>
        /// Registers the date first and the grand total last; reordering these calls changes the
        /// sequence handed to the base, and a field dropped from this list is not registered even
        /// though Append still assigns it.
        /// </summary>
        private void AddFields()
        {
            AddField<NumericoDataGiaMs>(_dataBalanco);
            AddField<NumericoGiaMs>(_valorCirculante);
            AddField<NumericoGiaMs>(_valorDisponibilidade);
            AddField<NumericoGiaMs>(_valorContasReceber);
            AddField<NumericoGiaMs>(_valorEstoqueMercadorias);
            AddField<NumericoGiaMs>(_valorOutrosEstoques);
            AddField<NumericoGiaMs>(_valorOutrasContasAtivoCirculante);
            AddField<NumericoGiaMs>(_valorRealizavelLongoPrazo);
            AddField<NumericoGiaMs>(_valorContasReceberLongoPrazo);
            AddField<NumericoGiaMs>(_valorOutrasContasRealizavel);
            AddField<NumericoGiaMs>(_valorPermanente);
            AddField<NumericoGiaMs>(_valorInvestimentos);
            AddField<NumericoGiaMs>(_valorImobilizado);
            AddField<NumericoGiaMs>(_valorDiferido);
            AddField<NumericoGiaMs>(_valorTotalGeralAtivo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Every Value is reset to null on each call, so anything assigned to these fields
            // beforehand is discarded rather than written.
            _dataBalanco.Value = null;
            _valorCirculante.Value = null;
            _valorDisponibilidade.Value = null;
            _valorContasReceber.Value = null;
            _valorEstoqueMercadorias.Value = null;
            _valorOutrosEstoques.Value = null;
            _valorOutrasContasAtivoCirculante.Value = null;
            _valorRealizavelLongoPrazo.Value = null;
            _valorContasReceberLongoPrazo.Value = null;
            _valorOutrasContasRealizavel.Value = null;
            _valorPermanente.Value = null;
            _valorInvestimentos.Value = null;
            _valorImobilizado.Value = null;
            _valorDiferido.Value = null;
            _valorTotalGeralAtivo.Value = null;
            // Runs only after all fifteen assignments, so every field is null when the line is
            // produced; chaveRegistroSuperior is not passed on.
            AppendLine(stringBuilder);
        }
    }
}

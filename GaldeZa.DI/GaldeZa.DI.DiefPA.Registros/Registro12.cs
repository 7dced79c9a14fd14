/*
 * Writes a single subtype "12" line holding the month's other revenue and two differentiated ICMS
 * amounts, all taken from the IDiefPaStore. Only the two-argument Append produces output; the
 * one-argument override refuses the call.
 */
#region

using System.Collections.Generic;
using GaldeZa.DI.DiefPA.Registros.Campos;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.Infra.Transactions;

#endregion

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro12 : RegistroDiefPa, IRegistroMovimentoGia
    {
        #region Fields

        private readonly IDiefPaStore _diefPaStore;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        /// <summary>
        /// The three amounts share the same numeric layout: width 14 and scale 2.
        /// </summary>
        private readonly NumericoGiaSp _outrasReceitasMes = new NumericoGiaSp("Outras Receitas do Mês",
            14,
            true,
            true,
            scale: 2);

        private readonly NumericoGiaSp _icmsDiferenciado = new NumericoGiaSp("ICMS Diferenciado",
           14,
           true,
           true,
           scale: 2);

        private readonly NumericoGiaSp _icmsDiferenciadoStInterna = new NumericoGiaSp("ICMS Diferenciado ST Interna",
          14,
          true,
          true,
          scale: 2);
        #endregion

        #region Constructor

        /// <summary>
        /// The child list is stored and passed to AddRecords from the base class; the store is read
        /// only later, when Append runs.
        /// </summary>
        public Registro12(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentoGia)
            : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentoGia;
            AddFields();
            AddRecords(registroMovimentoGia);
        }
        #endregion

        #region Private Methods

        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_outrasReceitasMes);
            AddField(_icmsDiferenciado);
            AddField(_icmsDiferenciadoStInterna);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Throws NotSupportedException, so this record can be written only through the
        /// IRegistroMovimentoGia overload.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The movimentos argument is not read: each call writes exactly one line from the store's
        /// current values, however many movements are passed, even none.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _subtipoRegistro.Value = "12";
            _outrasReceitasMes.Value = _diefPaStore.OutrasReceitasMes;
            _icmsDiferenciado.Value = _diefPaStore.IcmsDiferenciado;
            _icmsDiferenciadoStInterna.Value = _diefPaStore.IcmsDiferenciadoStInterna;

            AppendLine(stringBuilder);
        }

        #endregion
    }
}

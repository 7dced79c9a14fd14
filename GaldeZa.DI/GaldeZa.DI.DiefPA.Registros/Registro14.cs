/*
 * Writes one subtype "14" line with opening-stock amounts computed from the store's
 * EstoqueIncialAnterior entries, summing ICMS by property code. The one-argument override throws,
 * so output comes only through the IRegistroMovimentoGia overload, whose movements argument is not
 * read.
 */
#region

using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DiefPA.Settings;
using GaldeZa.DI.GIA;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Infra.Transactions;
using GaldeZa.Tipos;

#endregion

namespace GaldeZa.DI.DiefPA.Registros
{
    public class Registro14 : RegistroDiefPa, IRegistroMovimentoGia
    {
        #region Fields

        private readonly IDiefPaStore _diefPaStore;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;

        private readonly AlphaGiaSp _subtipoRegistro = new AlphaGiaSp("Subtipo de Registro", 2);
        private readonly NumericoGiaSp _estoqueInic = new NumericoGiaSp("Estoque Inicial",
            14,
            true,
            true,
            scale: 2);

        private readonly NumericoGiaSp _estoqueUsoConsumo = new NumericoGiaSp("Estoque Uso",
            14,
            true,
            true,
            scale: 2);

        private readonly NumericoGiaSp _estoqueTerceiros = new NumericoGiaSp("Estoque terceiros",
            14,
            true,
            true,
            scale: 2);

        private readonly NumericoGiaSp _totalEstoqueInic = new NumericoGiaSp("Total Estoque Inicial",
            14,
            true,
            true,
            scale: 2);

        #endregion

        #region Constructor

        /// <summary>
        /// The child list is stored and handed to AddRecords from the base class; store data is
        /// read later, during Append.
        /// </summary>
        public Registro14(IDiefPaStore diefPaStore, List<IRegistroMovimentoGia> registroMovimentos)
            : base("88")
        {
            _diefPaStore = diefPaStore;
            _registroMovimentos = registroMovimentos;
            AddFields();
            AddRecords(registroMovimentos);
        }

        #endregion


        #region Private Methods

        private void AddFields()
        {
            AddField(_subtipoRegistro);
            AddField(_estoqueInic);
            AddField(_estoqueUsoConsumo);
            AddField(_estoqueTerceiros);
            AddField(_totalEstoqueInic);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Throws NotSupportedException; parent records must call the two-argument Append.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var registros14 = _diefPaStore.EstoqueIncialAnterior;
            _subtipoRegistro.Value = "14";
            
            // Entries with CodPropriedade "1" go to the opening amount and "2" to the third-party
            // amount; other codes are left out, and a code with no matching entries sums to zero.
            _estoqueInic.Value = registros14.Where(c => c.CodPropriedade == "1").Sum(c=>c.ValorIcms);
            _estoqueTerceiros.Value = registros14.Where(c => c.CodPropriedade == "2").Sum(c => c.ValorIcms);
            // The total is read back from the two fields through To<decimal>() and added: entries
            // coded 1 worth 100 and 50 plus one coded 2 worth 30 give 150, 30 and a total of 180.
            _totalEstoqueInic.Value = _estoqueInic.Value.To<decimal>() + _estoqueTerceiros.Value.To<decimal>();
            
            AppendLine(stringBuilder);
        }

        #endregion
    }
}

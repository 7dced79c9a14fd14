/*
 * Writes one item line per product of an establishment and, right after each one, the child
 * records registered for that item. The caller uses the two-argument Append, which stores the
 * establishment and then runs the general Append. The general Append merges the store's block K
 * items with structure items not already present, fills the shared field objects through SetItem
 * and writes a line. The same field objects are reused for every item, so each value is
 * overwritten before each AppendLine. The fields that get registered depend on the store's layout
 * version and are chosen once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0200 : Registro, IRegistroEstabelecimento
    {
        private readonly IFiscalStore _storeFiscal;
        /// <summary>
        /// Only Append(stringBuilder, estabelecimento) sets this. The general Append reads its
        /// Codigo in both filters, so it has to be set before that Append runs.
        /// </summary>
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Child records that receive the establishment and item after each item line, called in
        /// list order.
        /// </summary>
        private readonly List<IRegistroItem> _registroItems;

        private readonly Alpha _codigo = new Alpha("COD_ITEM", 60);
        private readonly Alpha _descricao = new Alpha("DESCR_ITEM", 255);
        private readonly Alpha _codigoBarras = new Alpha("COD_BARRA", 255, false, false);
        private readonly Alpha _codigoAnterior = new Alpha("COD_ANT_ITEM", 60, false, false);
        private readonly Alpha _unidade = new Alpha("UNID_INV", 6, false, false);
        private readonly NumericoCodigoIdentificacao _tipoItem = new NumericoCodigoIdentificacao("TIPO_ITEM", 2, true);
        private readonly NumericoCodigoIdentificacao _ncm = new NumericoCodigoIdentificacao("COD_NCM", 8, false);
        private readonly Alpha _codigoExIpi = new Alpha("EX_IPI", 3, false, false);
        private readonly Alpha _generoItem = new Alpha("COD_GEN", 2, false, false);
        private readonly Alpha _codigoServico = new Alpha("COD_LST", 5, false, false);

        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 6, false, false, 2);
        
        private readonly Alpha _codigoCest = new Alpha("CEST", 7, false, false);

        /// <summary>
        /// The child list is both handed to the base through AddRecords and kept here, so Append
        /// can call each child directly with the current item.
        /// </summary>
        public Registro0200(IFiscalStore storeFiscal, List<IRegistroItem> registroItems) : base("0200")
        {
            _registroItems = registroItems;
            _storeFiscal = storeFiscal;
            AddFields();
            AddRecords(registroItems.ToList<IRegistro>());
        }

        private void AddFields()
        {
            // Layouts from v100_2019 onward add CEST as a last column. Older layouts end at
            // ALIQ_ICMS. The order of the AddField calls sets the column order.
            if(_storeFiscal.VersaoLayoutEnum >= VersaoLayout.v100_2019)
            {
                AddFieldLayout11();
                return;
            }
            AddFieldLayout10();
        }

        private void AddFieldLayout11()
        {
            AddField<Alpha>(_codigo);
            AddField<Alpha>(_descricao);
            AddField<Alpha>(_codigoBarras);
            AddField<Alpha>(_codigoAnterior);
            AddField<Alpha>(_unidade);
            AddField<NumericoCodigoIdentificacao>(_tipoItem);
            AddField<NumericoCodigoIdentificacao>(_ncm);
            AddField<Alpha>(_codigoExIpi);
            AddField<Alpha>(_generoItem);
            AddField<Alpha>(_codigoServico);
            AddField<Numerico>(_aliquotaIcms);
            AddField<Alpha>(_codigoCest);
        }

        private void AddFieldLayout10()
        {
            AddField<Alpha>(_codigo);
            AddField<Alpha>(_descricao);
            AddField<Alpha>(_codigoBarras);
            AddField<Alpha>(_codigoAnterior);
            AddField<Alpha>(_unidade);
            AddField<NumericoCodigoIdentificacao>(_tipoItem);
            AddField<NumericoCodigoIdentificacao>(_ncm);
            AddField<Alpha>(_codigoExIpi);
            AddField<Alpha>(_generoItem);
            AddField<Alpha>(_codigoServico);
            AddField<Numerico>(_aliquotaIcms);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Block K items for this establishment are taken as they are, with no grouping.
            var items = _storeFiscal.ItemsDoBlocoK
                .Where(c => c.EstabelecimentoId == _estabelecimento.Codigo)
                .ToList();

            // Structure items are grouped by Codigo and only the first of each group is kept. Any
            // code already in the block K list is then dropped, so the block K entry wins.
            // Example: block K holds A and the structure holds A, B, B; the result is A from block
            // K, then B once.
            var itensDoBlocoH = _storeFiscal.ItensComercializadosEstrutura
            .Where(c => c.EstabelecimentoId == _estabelecimento.Codigo)
            .GroupBy(c => c.Codigo)
            .Select(c => c.First())
            .ToList()
            .Where(x => !items.Any(z => z.Codigo.Equals(x.Codigo)))
            .Select(c => new Item { Codigo = c.Codigo, Descricao = c.Descricao, CodigoBarras = c.CodigoBarras, Unidade = c.Unidade, TipoItem = c.TipoItem, CodigoNcm = c.CodigoNcm, CodigoExIpi = c.CodigoExIpi, Genero = c.Genero, CodigoServicoFornecimento = c.CodigoServicoFornecimento,AliquotaIcms = c.AliquotaIcms, Cest = c.Cest});
            items.AddRange(itensDoBlocoH);

            // Each item's own line comes first, then every child record writes for that same item,
            // so the child lines follow their parent.
            foreach (var item in items)
            {
                SetItem(item);
                AppendLine(stringBuilder);
                foreach (var registroItem in _registroItems)
                {
                    registroItem.Append(stringBuilder, _estabelecimento, item);
                } 
            }
        }

        private void SetItem(Item item)
        {
            _codigo.Value = item.Codigo;
            // Accents are removed, and symbols are stripped except those listed in
            // Consts.SIMBOLOS_CONSIDERADOS_ITEM.
            _descricao.Value = item.Descricao.NoAccents().SemSimbolos(Consts.SIMBOLOS_CONSIDERADOS_ITEM);
            _codigoBarras.Value = item.CodigoBarras;
            _codigoAnterior.Value = null;
            _unidade.Value = item.Unidade;
            _tipoItem.Value = item.TipoItem;
            _ncm.Value = item.CodigoNcm.GetNullIfIsEmpty();
            _codigoExIpi.Value = item.CodigoExIpi;
            _generoItem.Value = item.Genero;
            // A present service code is left-padded with zeros to five characters, so "107"
            // becomes "00107". PadLeft does not cut longer codes. Null or empty gives an empty
            // string.
            string codigoServico = !string.IsNullOrEmpty(item.CodigoServicoFornecimento) ? item.CodigoServicoFornecimento.PadLeft(5, '0') : string.Empty;
            _codigoServico.Value = codigoServico;
            _aliquotaIcms.Value = item.AliquotaIcms;
            // Symbols and spaces are removed from the CEST value before it is assigned.
            _codigoCest.Value = item.Cest.NoSimbols().NoSpaces();
        }

        /// <summary>
        /// Entry point for the establishment: stores it, then runs the general Append with no key.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}

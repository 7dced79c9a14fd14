/*
 * Writes one 0200 line per item of the current establishment, each followed immediately by the
 * lines of its child records. The child IRegistroItem list arrives through the constructor. It is
 * kept for the per-item calls and is also handed to AddRecords. The two-argument Append stores the
 * establishment, which the override uses both to filter items and to pass on to each child. Like
 * 0190 and 0400, nothing is written when the regime is cumulative with consolidated cash and
 * composition by clients.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Services.Interfaces.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0200 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// Replaced in the constructor by the list it receives, and walked in list order for every
        /// item.
        /// </summary>
        private readonly List<IRegistroItem> _registroItems = null;
        private readonly Alpha _codigo
            = new Alpha("COD_ITEM", 60, false, true);
        private readonly Alpha _descricao
            = new Alpha("DESCR_ITEM", 255, false, true);
        private readonly Alpha _codigoBarras
            = new Alpha("COD_BARRA", 255, false);
        private readonly Alpha _codigoAnterior
            = new Alpha("COD_ANT_ITEM", 60, false);
        private readonly Alpha _unidade
            = new Alpha("UNID_INV", 6, false);
        private readonly NumericoCodigoIdentificacao _tipoItem
            = new NumericoCodigoIdentificacao("TIPO_ITEM", 2, true);
        private readonly Alpha _ncm
            = new Alpha("COD_NCM", 8, false);
        private readonly Alpha _codigoExIpi
            = new Alpha("EX_IPI", 3, false);
        private readonly NumericoCodigoIdentificacao _generoItem
            = new NumericoCodigoIdentificacao("COD_GEN", 2, false);
        private readonly Alpha _codigoServico
            = new Alpha("COD_LST", 5, false);
        private readonly Numerico _aliquotaIcms
            = new Numerico("ALIQ_ICMS", 6, false, false, 2);

        public Registro0200(IContribStore storeContrib, List<IRegistroItem> registros)
            : base("0200")
        {
            _storeContrib = storeContrib;
            _registroItems = registros;
            AddFields();
            // The same child instances are also registered with the base class as IRegistro.
            AddRecords(registros.ToList<IRegistro>());
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_descricao);
            AddField(_codigoBarras);
            AddField(_codigoAnterior);
            AddField(_unidade);
            AddField(_tipoItem);
            AddField(_ncm);
            AddField(_codigoExIpi);
            AddField(_generoItem);
            AddField(_codigoServico);
            AddField(_aliquotaIcms);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo
                   && _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada
                   && _storeContrib.IndicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Clientes)
                return;
            // ToList takes a snapshot of the establishment's items before any lines are written.
            var items = _storeContrib.Items
                   .Where(c => c.EstabelecimentoId == _estabelecimento.Codigo)
                   .ToList();
            foreach (var item in items)
            {
                SetItem(item);
                AppendLine(stringBuilder);
                // The children run after AppendLine, so their lines (0205, 0208 and the like) come
                // right after the 0200 line of the item they describe. Each child receives both
                // the establishment and the item.
                foreach (var registroItem in _registroItems)
                {
                    registroItem.Append(stringBuilder, _estabelecimento, item);
                }
            }
        }

        private void SetItem(Item item)
        {
            _codigo.Value = item.Codigo;
            _descricao.Value = item.Descricao.NoAccents();
            _codigoBarras.Value = item.CodigoBarras;
            _codigoAnterior.Value = item.CodigoAnterior;
            _unidade.Value = item.Unidade;
            _tipoItem.Value = item.TipoItem;
            // The null-conditional operator leaves a missing NCM as null instead of calling
            // RemoverFormatacao on it.
            _ncm.Value = item.CodigoNcm?.RemoverFormatacao();
            _codigoExIpi.Value = item.CodigoExIpi;
            _generoItem.Value = item.Genero;
            // Both null and empty service codes become string.Empty, so COD_LST is never given
            // null from here.
            string codigoServico = (!string.IsNullOrEmpty(item.CodigoServicoFornecimento)) ? item.CodigoServicoFornecimento : string.Empty;
            _codigoServico.Value = codigoServico;
            // A zero ICMS rate leaves ALIQ_ICMS null instead of writing 0. For example, 0 becomes
            // null, and 18 is written as 18.
            if (item.AliquotaIcms == 0)
            {
                _aliquotaIcms.Value = null;
            }
            else
            {
                _aliquotaIcms.Value = item.AliquotaIcms;
            }
        }
        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}

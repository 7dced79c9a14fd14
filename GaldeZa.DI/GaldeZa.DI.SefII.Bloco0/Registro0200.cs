/*
 * Writes the "0200" item lines and nests item-level child records under each one. Append takes
 * each Item from the store, fills the four fields through SetItem and emits the line. It then
 * passes that same Item to every record in _registroItems, so a child's lines follow its item.
 * Children join through AddRecordItem.
 */
using System.Collections.Generic;
using System.Globalization;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0200 : Registro
    {
        private readonly IStoreSef _parameterSef;

        private readonly Campos.Alpha _codigo = new Campos.Alpha("COD_ITEM", 60, false, true);
        private readonly Campos.Alpha _descricao = new Campos.Alpha("DESCR_ITEM");
        private readonly Campos.Alpha _codGen = new Campos.Alpha("COD_GEN", 2);
        private readonly Campos.Alpha _codLst = new Campos.Alpha("COD_LST", 2);

        private readonly List<IRegistroItem> _registroItems = new List<IRegistroItem>();

        public Registro0200(IStoreSef parameterSef) : base("0200")
        {
            _parameterSef = parameterSef;
            AddField();
        }

        internal void AddRecordItem(IRegistroItem registroItem)
        {
            // Registers the child with the base via AddRecord and keeps the returned record here
            // so Append can hand it each item.
            _registroItems.Add(AddRecord(registroItem));
        }

        private void AddField()
        {
            this.AddField(_codigo);
            this.AddField(_descricao);
            this.AddField(_codGen);
            this.AddField(_codLst);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var item in _parameterSef.Items)
            {
                SetItem(item);
                AppendLine(stringBuilder);
                foreach (var registroItem in _registroItems)
                    registroItem.Append(stringBuilder, item);
            }
        }

        private void SetItem(Item item)
        {
            _codigo.Value = item.Codigo;
            _descricao.Value = item.Descricao;
            // Genero is rendered with the invariant culture and left-padded with '0' to two
            // characters, so 5 becomes "05"; text already two or more characters long stays as is,
            // since PadLeft never trims.
            _codGen.Value = item.Genero.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0');
            _codLst.Value = item.CodigoServico;
        }
    }
}

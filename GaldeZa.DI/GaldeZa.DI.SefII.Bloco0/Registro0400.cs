/*
 * Writes one "0400" line for each entry of the store's NaturezasOperacoes. Before each AppendLine
 * it copies the entry's code, description and ClasseOperacao into three reused fields; no child
 * records are appended.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0400 : Registro
    {
        private readonly IStoreSef _parameterSef;
        private readonly Campos.Alpha _codigo = new Campos.Alpha("COD_NAT");
        private readonly Campos.Alpha _descricao = new Campos.Alpha("DESCR_NAT");
        private readonly Campos.Alpha _cop = new Campos.Alpha("COP", 4);

        public Registro0400(IStoreSef parameterSef) : base("0400")
        {
            _parameterSef = parameterSef;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_descricao);
            AddField(_cop);
        }

        /// <summary>
        /// An empty NaturezasOperacoes yields no lines, and chaveRegistroSuperior is not read.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach(var natureza in _parameterSef.NaturezasOperacoes)
            {
                _codigo.Value = natureza.Codigo;
                _descricao.Value = natureza.Descricao;
                // COP takes ClasseOperacao; all three fields are assigned again for each entry, so
                // no value carries over from the previous line.
                _cop.Value = natureza.ClasseOperacao;

                AppendLine(stringBuilder);
            }
        }
    }
}

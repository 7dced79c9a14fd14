/*
 * Declares the I053 record with three alphanumeric fields, COD_IDT, COD_CNT_CORR and NAT_SUB_CNT,
 * which AddFields registers with the base Registro in that order, with limits of 6, 255 and 2.
 */
using GaldeZa.DI.Sped;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI053 : Registro
    {
        private readonly Campos.Alpha COD_IDT = new Campos.Alpha("COD_IDT", 6);
        private readonly Campos.Alpha COD_CNT_CORR = new Campos.Alpha("COD_CNT_CORR", 255);
        private readonly Campos.Alpha NAT_SUB_CNT = new Campos.Alpha("NAT_SUB_CNT", 2);

        public RegistroI053(IContabilStore contabilStore) : base("I053")
        {
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        private void AddFields()
        {
            AddField(COD_IDT);
            AddField(COD_CNT_CORR);
            AddField(NAT_SUB_CNT);
        }

    }

}

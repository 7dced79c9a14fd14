/*
 * Builds the "0005" record line from a shared IStoreSef. The constructor registers thirteen fields
 * once. Each Append copies values into them from the store's Responsavel and Estabelecimento, then
 * writes one line through AppendLine. The order of the AddField calls is the column order of the
 * output, so moving a call moves a column. Field values live on the instance and are overwritten
 * on each Append.
 */
using GaldeZa.DI.Sef.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0005 : Registro
    {
        /// <summary>
        /// The store is read on every Append rather than in the constructor, so changes made to it
        /// after construction show up in the next line written.
        /// </summary>
        private readonly IStoreSef _parameterSef;
        private readonly Alpha _nomeResp = new Alpha("NOME_RESP", 255);
        private readonly NumericoCodigoIdentificacao _codAssin = new NumericoCodigoIdentificacao("COD_ASSIN", 3, true);
        private readonly NumericoCodigoIdentificacao _cpfResp = new NumericoCodigoIdentificacao("CPF_RESP", 11, true);
        private readonly NumericoCodigoIdentificacao _cep = new NumericoCodigoIdentificacao("CEP", 8, true);
        private readonly Alpha _end = new Alpha("END", 255);
        private readonly Alpha _num = new Alpha("NUM", 255);
        private readonly Alpha _compl = new Alpha("COMPL", 255);
        private readonly Alpha _bairro = new Alpha("BAIRRO", 255);
        private readonly NumericoCodigoIdentificacao _cepCp = new NumericoCodigoIdentificacao("CEP_CP", 8, true);
        private readonly NumericoCodigoIdentificacao _cp = new NumericoCodigoIdentificacao("CP", 8, true);
        private readonly Alpha _fone = new Alpha("FONE", 255);
        private readonly Alpha _fax = new Alpha("FAX", 255);
        private readonly Alpha _email = new Alpha("EMAIL", 255);

        public Registro0005(IStoreSef parameterSef) : base("0005")
        {
            _parameterSef = parameterSef;
            AddField();
        }

        private void AddField()
        {
            AddField<Alpha>(_nomeResp);
            AddField<NumericoCodigoIdentificacao>(_codAssin);
            AddField<NumericoCodigoIdentificacao>(_cpfResp);
            AddField<NumericoCodigoIdentificacao>(_cep);
            AddField<Alpha>(_end);
            AddField<Alpha>(_num);
            AddField<Alpha>(_compl);
            AddField<Alpha>(_bairro);
            AddField<NumericoCodigoIdentificacao>(_cepCp);
            AddField<NumericoCodigoIdentificacao>(_cp);
            AddField<Alpha>(_fone);
            AddField<Alpha>(_fax);
            AddField<Alpha>(_email);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            SetContabilista(_parameterSef.Responsavel);
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Name, COD_ASSIN and CPF come from the responsible person. Address, phone, fax and email
        /// come from the store's Estabelecimento, not from the argument.
        /// </summary>
        private void SetContabilista(Responsavel responsabel)
        {
            _nomeResp.Value = responsabel.Nome;
            _codAssin.Value = responsabel.Cargo;
            // GetNullIfIsEmpty turns an empty CPF into null, so the field gets no value instead of
            // an empty string.
            _cpfResp.Value = responsabel.CPF.GetNullIfIsEmpty();
            _cep.Value = _parameterSef.Estabelecimento.Cep;
            _end.Value = _parameterSef.Estabelecimento.Endereco;
            _num.Value = _parameterSef.Estabelecimento.Numero;
            _compl.Value = _parameterSef.Estabelecimento.Complemento;
            _bairro.Value = _parameterSef.Estabelecimento.Bairro;
            // CEP_CP and CP are cleared on every call, so these two columns never carry data from
            // the store.
            _cepCp.Value = null;
            _cp.Value = null;
            // Phone and fax pass through NoSimbols and then NoSpaces before they are stored.
            _fone.Value = _parameterSef.Estabelecimento.Fone.NoSimbols().NoSpaces();
            _fax.Value = _parameterSef.Estabelecimento.Fax.NoSimbols().NoSpaces();
            _email.Value = _parameterSef.Estabelecimento.Email;
        }
    }
}

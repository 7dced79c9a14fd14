/*
 * Builds record 0010 from the entity in IStoreFci: CNPJ, name, IE, address, CEP, municipality and
 * UF. SetCampos copies the entity values on each Append and strips spaces and symbols from CNPJ,
 * IE and CEP. It also looks up the municipality through County to get its name and state. The
 * record line is written before any child records in Registros.
 */
using Obberel.DI.B1;
using Obberel.DI.B1.Counties;
using System;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.FCI.Bloco0
{
    public class Registro0010 : Registro
    {
        #region Atributos Privados.

        readonly IStoreFci _storeFci;

        readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ_CONTRIBUINTE", 14, true);
        readonly Alpha _nomeContribuinte = new Alpha("NOME_RAZAO_SOCIAL", 255);
        /// <summary>
        /// Built without a length argument, unlike the other fields of this record.
        /// </summary>
        readonly AlphaCodigoIndentificacao _ie = new AlphaCodigoIndentificacao("INSCRIÇÃO_ESTADUAL"); 
        readonly Alpha _endereco = new Alpha("ENDEREÇO_ESTABELECIMENTO", 255);
        readonly NumericoCodigoIdentificacao _cep = new NumericoCodigoIdentificacao("CEP", 8, true);
        readonly Alpha _municipio = new Alpha("MUNICÍPIO", 255);
        readonly Alpha _uf = new Alpha("UF", 2);
        #endregion

        public Registro0010(IStoreFci storeFci)
            : base("0010")
        {
            _storeFci = storeFci;
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_cnpj);
            this.AddField(_nomeContribuinte);
            this.AddField(_ie);
            this.AddField(_endereco);
            this.AddField(_cep);
            this.AddField(_municipio);
            this.AddField(_uf);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            SetCampos();

            AppendLine(stringBuilder);
            
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        private void SetCampos()
        {
            _cnpj.Value = _storeFci.Entidade.CNPJ.NoSpaces().NoSimbols();
            _nomeContribuinte.Value = _storeFci.Entidade.RazaoSocial;
            _ie.Value = _storeFci.Entidade.IE.NoSpaces().NoSimbols();
            _endereco.Value = _storeFci.Entidade.Endereco;
            _cep.Value = _storeFci.Entidade.CEP.NoSpaces().NoSimbols();
            
            // If the entity's Municipio key is not found, both the municipality and the UF are
            // written as empty strings instead of the call failing.
            var county = GetCounty();
            _municipio.Value = county == null ? String.Empty : county.Name;
            _uf.Value = county == null ? String.Empty : county.State;
        }

        /// <summary>
        ///     Obtém a cidade associada a Entidade. 
        /// </summary>
        /// <returns></returns>
        private County GetCounty()
        {
            // Creates and loads a new County bound to the entity's CompanyDb on every call; the
            // result of GetByKey decides whether the loaded object or null is returned.
            var county = new County(_storeFci.Entidade.CompanyDb);
            return county.GetByKey(_storeFci.Entidade.Municipio) ? county : null;
        }
    }
}

/*
 * Declares the twelve-field layout of record 0150, describing a participant, from COD_PART through
 * SUFRAMA, and registers those fields when the record is constructed.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;
namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0150 : Registro
    {
        /// <summary>
        /// The store is only kept here; no value is read from it while the record is built.
        /// </summary>
        public Registro0150(IContabilStore contabilStore) : base("0150")
        {
            _contabilStore = contabilStore;
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        private void SetParticipante(Participante participante)
        {
            COD_PART.Value = participante.Codigo;
            NOME.Value = participante.Nome;
            COD_PAIS.Value = participante.CodigoPais;
            CNPJ.Value = participante.Cnpj;
            CPF.Value = participante.Cpf;
            NIT.Value = participante.Numero;
            IE.Value = participante.Ie;
            COD_MUN.Value = participante.CodigoMunicipio;
            SUFRAMA.Value = participante.Suframa;
        }

        /// <summary>
        /// Twelve fields are registered in this order, with UF placed between NIT and IE, and IE_ST
        /// directly after IE.
        /// </summary>
        private void AddFields()
        {
            AddField(COD_PART);
            AddField(NOME);
            AddField(COD_PAIS);
            AddField(CNPJ);
            AddField(CPF);
            AddField(NIT);
            AddField(UF);
            AddField(IE);
            AddField(IE_ST);
            AddField(COD_MUN);
            AddField(IM);
            AddField(SUFRAMA);
        }

        #region Campo        

        private IContabilStore _contabilStore;
        private readonly Campos.Alpha COD_PART = new Campos.Alpha("COD_PART");
        private readonly Campos.Alpha NOME = new Campos.Alpha("NOME");
        private readonly Campos.Numerico COD_PAIS = new Campos.Numerico("COD_PAIS", 5, true, false, 0);
        /// <summary>
        /// CNPJ and CPF share the identification-code field type, differing in their size argument
        /// (14 and 11).
        /// </summary>
        private readonly Campos.NumericoCodigoIdentificacao CNPJ = new Campos.NumericoCodigoIdentificacao("CNPJ", 14, true);
        private readonly Campos.NumericoCodigoIdentificacao CPF = new Campos.NumericoCodigoIdentificacao("CPF", 11, true);
        /// <summary>
        /// NIT is a plain numeric field rather than an identification-code field, even though it
        /// uses the same size argument as CPF.
        /// </summary>
        private readonly Campos.Numerico NIT = new Campos.Numerico("NIT", 11, true, false, 0);
        private readonly Campos.Alpha UF = new Campos.Alpha("UF", 2);
        private readonly Campos.Alpha IE = new Campos.Alpha("IE");
        private readonly Campos.Alpha IE_ST = new Campos.Alpha("IE_ST");
        private readonly Campos.Numerico COD_MUN = new Campos.Numerico("COD_MUN", 7, true, false, 0);
        private readonly Campos.Alpha IM = new Campos.Alpha("IM");
        private readonly Campos.Alpha SUFRAMA = new Campos.Alpha("SUFRAMA", 9);

        #endregion
    }
}

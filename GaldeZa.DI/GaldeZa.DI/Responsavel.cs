/*
 * Maps a person record with identity, address, contact and CRC fields onto properties, and guards
 * its writes through three handlers attached in the constructor. Before an add or update,
 * ValidField checks required fields in a fixed order and throws on the first missing one, unless
 * NaoValidarInclusao is set. Before a remove, it looks up EntidadeResponsavel rows that point at
 * this ID and throws, listing their entities, when any exist. GetByKey loads by integer ID and
 * IsContador tests the Cargo code.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Linq;

namespace GaldeZa.DI
{
    public class Responsavel : TableAdapter
    {
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, null, 60);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, null, 14);
        private TableAdapterField m_CRC = new TableAdapterField(FieldsName.CRC, null, 17);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, null, 20);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, null, 3);
        private TableAdapterField m_CEP = new TableAdapterField(FieldsName.CEP, null, 10);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, null, 2);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, null, DbType.Int32, 11, 0, false, false);
        private TableAdapterField m_Cargo = new TableAdapterField(FieldsName.Cargo, null, DbType.Int32);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, null, 60);
        private TableAdapterField m_TipoEndereco = new TableAdapterField(FieldsName.TipoEndereco, null, DbType.Int32);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, null, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, null, 10);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, null, 60);
        private TableAdapterField m_FoneDDD = new TableAdapterField(FieldsName.FoneDDD, null, 3);
        private TableAdapterField m_Fone = new TableAdapterField(FieldsName.Fone, null, 14);
        private TableAdapterField m_FaxDDD = new TableAdapterField(FieldsName.FaxDDD, null, 3);
        private TableAdapterField m_Fax = new TableAdapterField(FieldsName.Fax, null, 14);
        private TableAdapterField m_Email = new TableAdapterField(FieldsName.EMail, null, 60);
        private TableAdapterField m_SequencialCRC = new TableAdapterField(FieldsName.SequencialCRC, null, 50);
        private TableAdapterField m_DataCRC = new TableAdapterField(FieldsName.DataCRC, null, DbType.DateTime);
        private TableAdapterField m_ResponsavelLegalRFB = new TableAdapterField(FieldsName.ResponsavelLegalRFB, null, DbType.Boolean);

        /// <summary>
        /// Each string equals its member's name through nameof, and these strings are what the
        /// field declarations above pass in; EMail here is spelled differently from the Email
        /// property, so the stored field name is "EMail".
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = nameof(ID);
            public static readonly string Nome = nameof(Nome);
            public static readonly string CPF = nameof(CPF);
            public static readonly string CRC = nameof(CRC);
            public static readonly string CNPJ = nameof(CNPJ);
            public static readonly string Pais = nameof(Pais);
            public static readonly string CEP = nameof(CEP);
            public static readonly string UF = nameof(UF);
            public static readonly string Municipio = nameof(Municipio);
            public static readonly string Cargo = nameof(Cargo);
            public static readonly string Bairro = nameof(Bairro);
            public static readonly string TipoEndereco = nameof(TipoEndereco);
            public static readonly string Endereco = nameof(Endereco);
            public static readonly string Numero = nameof(Numero);
            public static readonly string Complemento = nameof(Complemento);
            public static readonly string FoneDDD = nameof(FoneDDD);
            public static readonly string Fone = nameof(Fone);
            public static readonly string FaxDDD = nameof(FaxDDD);
            public static readonly string Fax = nameof(Fax);
            public static readonly string EMail = nameof(EMail);
            public static readonly string SequencialCRC = nameof(SequencialCRC);
            public static readonly string DataCRC = nameof(DataCRC);
            public static readonly string ResponsavelLegalRFB = nameof(ResponsavelLegalRFB);
        }

        /// <summary>
        /// The base name is a string literal here rather than nameof, so renaming the class leaves
        /// it unchanged. Handlers are attached per instance, so every Responsavel validates on add
        /// and update and checks links on remove.
        /// </summary>
        public Responsavel() : base("Responsavel", false)
        {
            OnBeforeAdd += Responsavel_OnBeforeAdd;
            OnBeforeUpdate += Responsavel_OnBeforeUpdate;
            OnBeforeRemove += Responsavel_OnBeforeRemove;
        }

        /// <summary>
        /// Uses the current ID to fetch all EntidadeResponsavel rows whose Responsavel field
        /// matches it; if any exist it throws out of the handler with the distinct entity codes
        /// joined by " ,", e.g. rows for entities 3, 3 and 7 give "[3 ,7]". With no matches it
        /// returns without effect.
        /// </summary>
        private void Responsavel_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            var entidades = DBGaldeZa.GetAll<Entidades.EntidadeResponsavel>(new System.Collections.Generic.KeyValuePair<string, object>(Entidades.EntidadeResponsavel.FieldsName.Responsavel, ID));
            if (entidades.Any())
            {
                // Distinct drops repeated entity codes, since several link rows can name the same
                // entity.
                var entidadesVinculadas = string.Join(" ,", entidades.Select(v => v.Entidade).Distinct());
                throw new Exception($"O responsável está vinculado na(s) entidade(s) de código(s) [{entidadesVinculadas}]. Remova o vínculo antes de continuar.");
            }
        }

        private void Responsavel_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidField(true);
        }

        private void Responsavel_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidField(false);
        }

        public int ID
        {
            // Converts through the text of Value, so a Value of 42 or "42" both give 42; text that
            // is not an integer makes int.Parse throw FormatException.
            get => int.Parse(m_ID.Value.ToString());
            set => m_ID.Value = value;
        }

        public string Nome
        {
            get => m_Nome.GetString();
            set => m_Nome.Value = value;
        }

        public int Cargo
        {
            get => m_Cargo.GetInt32();
            set => m_Cargo.Value = value;
        }

        public string CNPJ
        {
            get => m_CNPJ.GetString();
            set => m_CNPJ.Value = value;
        }

        public string CPF
        {
            get => m_CPF.GetString();
            set => m_CPF.Value = value;
        }

        public string CRC
        {
            get => m_CRC.GetString();
            set => m_CRC.Value = value;
        }

        public string Pais
        {
            get => m_Pais.GetString();
            set => m_Pais.Value = value;
        }

        public string CEP
        {
            get => m_CEP.GetString();
            set => m_CEP.Value = value;
        }

        public string UF
        {
            get => m_UF.GetString();
            set => m_UF.Value = value;
        }

        public int Municipio
        {
            get => m_Municipio.GetInt32();
            set => m_Municipio.Value = value;
        }

        public string Bairro
        {
            get => m_Bairro.GetString();
            set => m_Bairro.Value = value;
        }

        public int TipoEndereco
        {
            get => m_TipoEndereco.GetInt32();
            set => m_TipoEndereco.Value = value;
        }

        public string Endereco
        {
            get => m_Endereco.GetString();
            set => m_Endereco.Value = value;
        }

        public string Numero
        {
            get => m_Numero.GetString();
            set => m_Numero.Value = value;
        }

        public string Complemento
        {
            get => m_Complemento.GetString();
            set => m_Complemento.Value = value;
        }

        public string FoneDDD
        {
            get => m_FoneDDD.GetString();
            set => m_FoneDDD.Value = value;
        }

        public string Fone
        {
            get => m_Fone.GetString();
            set => m_Fone.Value = value;
        }

        public string FaxDDD
        {
            get => m_FaxDDD.GetString();
            set => m_FaxDDD.Value = value;
        }

        public string Fax
        {
            get => m_Fax.GetString();
            set => m_Fax.Value = value;
        }

        public string Email
        {
            get => m_Email.GetString();
            set => m_Email.Value = value;
        }

        public string SequencialCRC
        {
            get => m_SequencialCRC.GetString();
            set => m_SequencialCRC.Value = value;
        }

        public DateTime DataCRC
        {
            get => m_DataCRC.GetDateTime();
            set => m_DataCRC.Value = value;
        }

        public bool ResponsalvelLegalRFB
        {
            get => m_ResponsavelLegalRFB.GetBoolean();
            set => m_ResponsavelLegalRFB.Value = value;
        }


        /// <summary>
        /// Defaults to false; when set to true, ValidField returns at once, so both adds and
        /// updates skip every required-field check. It is a plain auto-property, not a table field.
        /// </summary>
        public bool NaoValidarInclusao { get; set; } = false;

        #region Métodos

        /// <summary>
        /// Checks run in the order written and the first failure throws a generic Exception with a
        /// Portuguese message, so only one problem is reported at a time; for example a record with
        /// blank Nome and blank CPF reports only the Nome message.
        /// </summary>
        private void ValidField(bool update)
        {
            if (NaoValidarInclusao) return;

            if (string.IsNullOrEmpty(Nome))
                throw new Exception("O campo [nome] não pode ficar em branco");
            // One of CPF or CNPJ suffices: the check fails only when both are null or empty, e.g.
            // CPF blank with CNPJ filled passes.
            if (string.IsNullOrEmpty(CPF) && string.IsNullOrEmpty(CNPJ))
                throw new Exception("Os campos [CPF ou CNPJ] não podem ficar em branco");
            if (string.IsNullOrEmpty(Pais))
                throw new Exception("O campo [País] não pode ficar em branco");
            if (string.IsNullOrEmpty(CEP))
                throw new Exception("O campo [CEP] não pode ficar em branco");
            if (string.IsNullOrEmpty(UF))
                throw new Exception("O campo [UF] não pode ficar em branco");
            // Integer fields count as blank when they read as 0, so 0 can never be an accepted
            // Municipio, Cargo or TipoEndereco on a validated save.
            if (Municipio == 0)
                throw new Exception("O campo [Município] não pode ficar em branco");
            if (Cargo == 0)
                throw new Exception("O campo [Cargo] não pode ficar em branco");
            // As with every text check here, IsNullOrEmpty lets a value made only of spaces
            // through.
            if (string.IsNullOrEmpty(Bairro))
                throw new Exception("O campo [Bairro] não pode ficar em branco");
            if (TipoEndereco == 0)
                throw new Exception("O campo [Tipo de Endereço] não pode ficar em branco");
            if (string.IsNullOrEmpty(Endereco))
                throw new Exception("O campo [Endereço] não pode ficar em branco");
            if (string.IsNullOrEmpty(Numero))
                throw new Exception("O campo [Número] não pode ficar em branco");
        }

        public bool GetByKey(int ID)
        {
            // The key is assigned to this instance's ID before the parameterless GetByKey runs, so
            // the lookup uses it; ID stays at the given value whatever the result.
            this.ID = ID;
            return GetByKey();
        }

        public bool IsContador()
        {
            // Returns true only when Cargo reads exactly 900; any other value, including 0, gives
            // false.
            return Cargo == 900;
        }

        #endregion Métodos

    }
}

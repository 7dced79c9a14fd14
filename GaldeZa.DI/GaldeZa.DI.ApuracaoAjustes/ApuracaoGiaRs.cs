/*
 * Defines a table-backed record with Id, Grupo and Descricao string columns and seeds it with
 * eight default rows when the table is created. The constructor names the table, turns off default
 * creation, marks Id as the initial field and hooks only OnAfterCreate. No before-add handler is
 * attached, so this class does not reject blank values. The seed handler creates each row through
 * DBGaldeZa.CreateObject, collects the rows in a list and passes the list to SaveLines.
 */
using Obberel.DI;
using Obberel.DI.B1.Tecnologia.Extensoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Eventing.Reader;
using System.Text;
using GaldeZa.DI.AssinaturaDigital;
using GaldeZa.DI.DadosGlobal;
using GaldeZa.DI.Exceptions;
using GaldeZa.DI.Validador;
using GaldeZa.Dominio.Assinatura;
using GaldeZa.Infra;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Utils;

namespace GaldeZa.DI.ApuracaoAjustes
{
    public class ApuracaoGiaRs : TableAdapter
    {
        /// <summary>
        /// Id column, a string of size 10. The seed codes have three characters, such as "001" and
        /// "099".
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(
            FieldsName.Id,
            null,
            DbType.String,
            10,
            "",
            false,
            false);

        /// <summary>
        /// Grupo column with size 2. The seed rows use only "2" and "0".
        /// </summary>
        private TableAdapterField m_Grupo = new TableAdapterField(
            FieldsName.Grupo,
            null,

            2);

        private TableAdapterField m_Descricao = new TableAdapterField(
            FieldsName.Descricao,
            null,
            400);

        public ApuracaoGiaRs()
            : base(Definition.TableName, defaultCreation: false)
        {
            InicialValue = true;
            InicialFieldName = FieldsName.Id;
            OnAfterCreate += ApuracaoGiaRs_OnAfterCreate;
        }

        /// <summary>
        /// Adds the same four codes, 001, 002, 003 and 099, with identical descriptions first to
        /// group "2" and then to group "0". Id therefore repeats, and only Grupo tells each pair
        /// apart. The eight rows go to SaveLines in one call at the end.
        /// </summary>
        private void ApuracaoGiaRs_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            //Dados default

            LogCollection = new List<Obberel.DI.Log>();


            var ListGia = new List<ApuracaoGiaRs>();

            var DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "001";
            DI.Grupo = "2";
            DI.Descricao = "ANT.DO IMPOSTO P/ O MOMENTO DA ENTRADA DAMERCADORIA NO RGS. LIVRO I, ART. 31, II, C";
            ListGia.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "002";
            DI.Grupo = "2";
            DI.Descricao = "DEVOLUÇÃO MERCADORIAS RECEBIDAS PARA USO CONSUMO";
            ListGia.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "003";
            DI.Grupo = "2";
            DI.Descricao = "ENTRADAS EM RETORNO DE MERCADORIAS OU BENS REMETIDOS EM DEMONSTRACAO P/ CONTRIBUINTES NAO INSCRITOS";
            ListGia.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "099";
            DI.Grupo = "2";
            DI.Descricao = "OUTROS";
            ListGia.Add(DI);

            // This block repeats the group "2" block for group "0", so changing a description
            // means changing both copies.
            DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "001";
            DI.Grupo = "0";
            DI.Descricao = "ANT.DO IMPOSTO P/ O MOMENTO DA ENTRADA DAMERCADORIA NO RGS. LIVRO I, ART. 31, II, C";
            ListGia.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "002";
            DI.Grupo = "0";
            DI.Descricao = "DEVOLUÇÃO MERCADORIAS RECEBIDAS PARA USO CONSUMO";
            ListGia.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "003";
            DI.Grupo = "0";
            DI.Descricao = "ENTRADAS EM RETORNO DE MERCADORIAS OU BENS REMETIDOS EM DEMONSTRACAO P/ CONTRIBUINTES NAO INSCRITOS";
            ListGia.Add(DI);

            DI = DBGaldeZa.CreateObject<ApuracaoGiaRs>();
            DI.Id = "099";
            DI.Grupo = "0";
            DI.Descricao = "OUTROS";
            ListGia.Add(DI);


            SaveLines(ListGia);

        }
        #region Fields Properties

        public string Id
        {
            get { return m_Id.GetString(); }
            set { m_Id.Value = value; }
        }
        public string Grupo
        {
            get { return m_Grupo.GetString(); }
            set { m_Grupo.Value = value; }
        }
        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }
        #endregion

        public struct Definition
        {
            public static readonly string TableName = "ApuracaoGiaRs";
        }

        public struct FieldsName
        {

            public static readonly string Id = "Id";
            public static readonly string Grupo = "Grupo";
            public static readonly string Descricao = "Descricao";

        }
    }
}

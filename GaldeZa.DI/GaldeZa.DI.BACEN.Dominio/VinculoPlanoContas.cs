/*
 * Maps one row of the VinculoPlanoContas table, pairing a PlanoContasCosifPadraoId with the text
 * ContaSAPCodigo. PlanoContasCosifPadrao owns these rows. It loads them by the
 * PlanoContasCosifPadraoId column and stamps that column with its own Id before saving them. It
 * also calls Remove on each of them after its own removal.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.BACEN.Dominio
{
    public class VinculoPlanoContas : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id,
            FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        private TableAdapterField _PlanoContasCosifPadraoId = new TableAdapterField(FieldsName.PlanoContasCosifPadraoId,
            FieldsDescription.PlanoContasCosifPadraoId, DbType.Int32);

        private TableAdapterField _ContaSAPCodigo = new TableAdapterField(FieldsName.ContaSAPCodigo,
            FieldsDescription.ContaSAPCodigo, 20);


        public VinculoPlanoContas() : base(Definition.TableName)
        {
        }

        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        /// <summary>
        /// While a link sits in a parent's VinculosContas, the parent overwrites this value with
        /// its own Id on each add or update, so a value set here by hand does not survive that
        /// save.
        /// </summary>
        public int PlanoContasCosifPadraoId { get => _PlanoContasCosifPadraoId.GetInt32(); set => _PlanoContasCosifPadraoId.Value = value; }
        public string ContaSAPCodigo { get => _ContaSAPCodigo.GetString(); set => _ContaSAPCodigo.Value = value; }

        public new struct Definition
        {
            public static readonly string TableName = "VinculoPlanoContas";
        }

        public new struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PlanoContasCosifPadraoId = "PlanoContasCosifPadraoId";
            public static readonly string ContaSAPCodigo = "ContaSAPCodigo";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PlanoContasCosifPadraoId = "Nº Plano COSIF";
            public static readonly string ContaSAPCodigo = "Código Conta SAP";
        }
    }
}

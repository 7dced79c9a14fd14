/*
 * RJ records reuse the SP record contract, GetSum included, and add an Int32 counter.
 */
using System;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public interface IRegistroGiaRj : IRegistroGia
    {
        Int32 Contador { get; set; }
    }
}

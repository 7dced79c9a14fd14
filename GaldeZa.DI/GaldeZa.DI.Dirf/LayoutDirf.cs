/*
 * Maps each year from 2015 to 2025 to a layout string. 2019 and 2020 share one value, and indexing
 * a year with no entry throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.Dirf
{
    public static class LayoutDirf
    {
        public readonly static Dictionary<int, String> Layout = new Dictionary<int, string>()
        {
            {2015, "L35QJS2"},
            {2016, "P049VS72"},
            {2017, "Q84FV63"},
            {2018, "T17BS45"},
            {2019, "AT65HD8"},
            {2020, "AT65HD8"},
            {2021, "VR4QLM8"},
            {2022, "XJFSFHB"},
            {2023, "ARNZRXP"},
            {2024, "B3VH8RQ"},
            {2025, "R6GP3ZA"}
        };
    }
}

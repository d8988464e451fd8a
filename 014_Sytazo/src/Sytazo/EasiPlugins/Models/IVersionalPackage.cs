/*
 * Contract for package models that expose a settable, nullable version string.
 */
using System;

namespace Sytazo.EasiPlugins.Models;

public interface IVersionalPackage
{
    string? Version { get; set; }
}

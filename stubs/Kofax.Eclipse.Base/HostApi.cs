// Stand-in for the host's API assembly Kofax.Eclipse.Base: only the members that the connector calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Kofax.Eclipse.Base
{
    public enum ReleaseMode { SinglePage, MultiPage }
    public enum ReleaseResult { Succeeded, Failed }

    public interface IIndexField { string Label { get; } }

    /// <summary>The job; its Name is read by reflection from the host's object.</summary>
    public interface IJob { IIndexField[] IndexFields { get; } }

    /// <summary>The host's licence object; its LicenseLevel is read by reflection.</summary>
    public interface IApplication { string SerialNumber { get; } }

    public interface IExporter
    {
        Guid Id { get; }
        string Name { get; }
        bool IsCustomizable { get; }
        void Setup(IJob job, IDictionary<string, string> releaseData);
    }

    public interface IDocumentOutputConverter : IExporter
    {
        string DefaultExtension { get; }
        void Convert(IDocument document, string fileName);
    }

    public interface IPage { Image GetImage(); }

    public interface IDocument
    {
        int Number { get; }
        int PageCount { get; }
        IPage GetPage(int index);
        int IndexDataCount { get; }
        string GetIndexDataLabel(int index);
        string GetIndexDataValue(int index);
        string GetIndexDataValue(string label);
    }

    public interface IBatch
    {
        string Name { get; }
        int DocumentCount { get; }
        IDocument GetDocument(int index);
    }

    public interface IReleaseScript
    {
        Guid Id { get; }
        string Name { get; }
        string Description { get; }
        ReleaseMode WorkingMode { get; }
        bool IsSupported(ReleaseMode mode);
        void SerializeSettings(Stream output);
        void DeserializeSettings(Stream input);
        void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
        object StartBatch(IBatch batch);
        object StartDocument(IDocument doc);
        void Release(IPage page);
        void EndDocument(IDocument doc, object handle, ReleaseResult result);
        void EndBatch(IBatch batch, object handle, ReleaseResult result);
        void EndRelease(object handle, ReleaseResult result);
    }

    public interface IReleaseScript2 : IReleaseScript
    {
        void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData);
        void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData);
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData);
        void Release(IDocument document);
    }
}

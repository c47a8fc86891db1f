// Stand-in for the capture host's plug-in interfaces, which can't be had here: declarations only,
// written from what the connector and its common library call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Kofax.Eclipse.Base
{
    public enum ReleaseMode { rmSinglePage, rmMultiPage }

    public enum ReleaseResult { rsSuccess, rsFailed }

    public interface IApplication
    {
        string SerialNumber { get; }
    }

    public interface IIndexField
    {
        string Label { get; }
    }

    public interface IJob
    {
        IIndexField[] IndexFields { get; }
    }

    public interface IPage
    {
        /// <summary>
        /// A new image on each call, owned by the caller.
        /// </summary>
        Image Image { get; }
    }

    public interface IDocument
    {
        int Number { get; }
        IList<IPage> Pages { get; }
        string GetIndexDataValue(string label);
    }

    public interface IBatch
    {
        string Name { get; }
        int DocumentCount { get; }
        IList<IDocument> Documents { get; }
    }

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

    public interface IReleaseScript2
    {
        Guid Id { get; }
        string Name { get; }
        string Description { get; }
        ReleaseMode WorkingMode { get; }
        bool IsSupported(ReleaseMode mode);
        void DeserializeSettings(Stream input);
        void SerializeSettings(Stream output);
        object StartBatch(IBatch batch);
        void Release(IDocument document);
        object StartDocument(IDocument document);
        void Release(IPage page);
        void EndDocument(IDocument document, object handle, ReleaseResult result);
        void EndBatch(IBatch batch, object handle, ReleaseResult result);
        void EndRelease(object handle, ReleaseResult result);
        void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData);
        void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData);
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData);
        void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData);
    }
}

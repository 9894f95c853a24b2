/*
 * Flattens a tree of models into one sequence of project files, each model before its sub-models.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs;

internal record ProjectFileModel(IIoRoot IoRoot, IEnumerable<IProjectFile> Files, IEnumerable<ProjectFileModel> SubModels) :
    IEnumerable<IProjectFile>
{
    public IEnumerator<IProjectFile> GetEnumerator() => EnumerateFiles().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private IEnumerable<IProjectFile> EnumerateFiles()
    {
        // The root goes first, and only if it is a project file not already in Files, so it is not
        // yielded twice.
        if (IoRoot is IProjectFile root && !Files.Contains(root))
            yield return root;
        foreach (var file in Files)
            yield return file;

        // Recurses through each sub-model's own enumerator.
        foreach (var subModel in SubModels)
        foreach (var file in subModel)
            yield return file;
    }
}

/*
 * Checks that EditorData.GetAllData loads the tower cost, enemy health and wave lists, and that a
 * malformed XML asset makes it throw while the baseData loaded before stays in place.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
	[Fact]
	public void GetAllData_ReadsNumbersAndWaves()
	{
		Engine.Reset();
		Engine.assets = null;
		EditorData.GetAllData();
		Assert.Equal(70, EditorData.baseData.tower1Cost);
		Assert.Equal(100, EditorData.baseData.enemyHealth);
		Assert.Equal(2, EditorData.baseData.levels1.Count);
		Assert.Equal(3, EditorData.baseData.levels1[0].enemiesCount);
		Assert.Equal(6, EditorData.baseData.levels24.Count);
	}

	[Fact]
	public void BadXml_ThrowsAndKeepsOldData()
	{
		Engine.Reset();
		Engine.assets = null;
		EditorData.GetAllData();
		var old = EditorData.baseData;
		Engine.Reset();
		// The returned XML stops after an opening tag, so it cannot be parsed.
		Engine.assets = path => new TextAsset { text = "<collection><tower1Cost>" };
		Assert.ThrowsAny<System.Exception>(() => EditorData.GetAllData());
		Assert.Same(old, EditorData.baseData);
		Engine.assets = null;
	}
}

/*
 * Holds the configured PathData sets and hands out a random regular or end-section path, or the
 * fixed tutorial and bonus paths.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomPathController : Controller {

	public PathData startData;
	public List<PathData> pathDatas;
	public List<PathData> endSectionDatas;
	
	public PathData tutorialPathData;
	public PathData bonusPathData;
	
	public PathData stageTransitionPathData;
	
	public PathData getRandomPathData(){

		// Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can come
		// back.
		return pathDatas[ Random.Range(0, pathDatas.Count) ];
	}
	
	public PathData getRandomEndSectionPathData(){

		return endSectionDatas[ Random.Range(0, endSectionDatas.Count) ];
	}
	
	public PathData getTutoPathData(){
		return tutorialPathData;
	}
	
	public PathData getBonusPathData(){
		return bonusPathData;
	}
	
}

/*
 * Pulls codesAmount codes from a text file on enable. When writeToFile is ticked, it writes them
 * one per line to the output file and unticks the flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class NPC_Parser : MonoBehaviour 
{	
	public List<string> outputList = new List<string>();

	public bool writeToFile = false;

	private string sourceFile; 									//Source file to read from
	private string outputFile = @"C:\GB\GravityBeats\NPC Parser\output.txt"; 	//Output file to save to

	public string comment = "Demo Studio."; 	//Comment under codes
	public int codesAmount = 500; 	//Total amount of codes in the source file

	private string startString = "objectId': u'";
	private string endString = "'," ;

	private int counter = 0;
	
	private void OnEnable () 
	{
		sourceFile = File.ReadAllText(@"C:\GB\GravityBeats\NPC Parser\input.txt");
		
		GetPromoCodes();
	}

	private void GetPromoCodes()
	{
		for (int i = 0; i < codesAmount; i++) 
		{
			// Each pass takes Between's result for startString and endString, then cuts from the
			// running offset up to the position of endString within that result.
			outputList.Add( sourceFile.Between(startString, endString).Substring(counter, sourceFile.Between(startString, endString).IndexOf(endString)));
			// Entries are read as fixed width: the offset moves 201 plus the comment length each
			// pass, which is 213 with the default comment.
			counter += 201 + comment.Length;
		}
	}
	
	private void SavePromoCodes()
	{
		File.WriteAllText(outputFile, string.Join("\n", outputList.ToArray()));
	}

	private void Update () 
	{
		if(writeToFile)
		{
			SavePromoCodes();
			writeToFile = false;
		}
	}
}

using System;
using System.IO;
using LogistikInterface;

namespace WmsConnectionFileTransfer
{
	public class OperationReadHighestNumber : Operation
	{
		public OperationReadHighestNumber(){}

		public override void prepareOnRunningMessage()
		{
			lastProcessedFile = getLargestExistingFile();
		}
		

		public override void readFiles()
		{
			try
			{
				if(lastProcessedFile.fileNumber != DEFAULT_START_FILENAME_NUMBER)	//-1 if folder was empty
				{
					checkIfFolderWasCleared();
				}

				DirectoryInfo di = new DirectoryInfo(iniFolder);
				// Only numbers above the last processed one count; the loop keeps the highest.
				long newHigherFileNumber = lastProcessedFile.fileNumber;		// start with highest file number that was processed
				IncomingFile xLargestFileInSearchFolder = null;

				foreach(FileInfo f in di.GetFiles())
				{
					if(
						!isCorrupt(f.Name) &&
						!isAlreadyInNewFiles(f.Name) &&
						LIStaticHelpers.isRegExMatch(
							iniRegExRuleFileNameIncoming,
							f.Name,
							iniRegExRuleFileNameIncomingOptions
						)
					)
					{	
						long fNumber = getNumberInFileName(f.Name);
						// Each higher number replaces the candidate, so only the largest survives
						// the scan.
						if(fNumber != DEFAULT_START_FILENAME_NUMBER && fNumber > newHigherFileNumber)
						{
							xLargestFileInSearchFolder = new IncomingFile(f.Name, false);
							xLargestFileInSearchFolder.fullName = Path.Combine(iniFolder, f.Name);
							xLargestFileInSearchFolder.fileNumber = fNumber;
							newHigherFileNumber = fNumber;
						}
					}
				}

				if(xLargestFileInSearchFolder != null)
				{
					arrNewFiles.Add(xLargestFileInSearchFolder);
				}

				if(arrNewFiles.Count > 0)
				{
					// A retried file from an earlier cycle may still be in the list; after sorting
					// only the highest is kept and lower ones are dropped.
					arrNewFiles.Sort();
					IncomingFile xLastFile = (IncomingFile)arrNewFiles[arrNewFiles.Count-1];
					arrNewFiles.Clear();
					arrNewFiles.Add(xLastFile);		//clean-up/empty the array of new files and take only last file at folder into the array
					processNewFiles();
				}
			}
			catch(Exception ex)
			{
				submitErrorLog("Error on readFiles() in Operation Mode ReadAllNumbersAscending: " + ex);
			}
		}

		public override void processNewFiles()
		{
			try
			{
				// readFiles guarantees exactly one entry here; called directly on an empty list,
				// the index throws and the catch logs it.
				IncomingFile xFile = (IncomingFile)arrNewFiles[0];
				processFile(ref xFile);

				// processing file was successfull
				if(xFile.isProcessed)
				{
					lastProcessedFile = xFile;
					arrNewFiles.Clear();
				}
				else
				{
					submitErrorLog(xFile.errorCount + ". attempt to process file " + xFile.fileName + " failed.");
					// trying "processing" more often than iniMaxCountOfTryReading ? -> log error and step over this file
					if(xFile.errorCount > iniMaxCountOfTryReading)
					{
						// save the filenumber in case that it will be set as the start point at next start
						lastProcessedFile = xFile;
						arrCorruptedFiles.Add(xFile);
						arrNewFiles.Clear();
					}
				}  
			}
			catch
			{
				submitErrorLog("Error in processNewFiles()");
			}
	
			
			if(isFileToRetryInNewFilesArray())
			{
				doSleep = true;
				timWaitUntilSecondTry = new System.Threading.Timer(
					new System.Threading.TimerCallback(timerWaitUntilSecondTryTick),
					"", 
					iniSleepingMsForRetry, 
					0
				);
			}
		}
	}
}

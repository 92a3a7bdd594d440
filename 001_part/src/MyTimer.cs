using UnityEngine;

//=============================================================================
// MyTimer - for your game timing purposes
//=============================================================================
public class MyTimer
{
	private float timeElapsed;
	private float timeCounter;
	private float lastTime;
	private bool isTimerRunning;
	private float currentTime;
	private float currentTimeScale;
	private float timeScaleFactor = 1;
	
	public MyTimer(){
	}
       
 	// starts the timer
	public void Start(){
		currentTimeScale = Time.timeScale; // Cache the time scale...
		startTime();
	}
	
	public void doUpdate () {
		// lastTime is reset by startTime, resumeTime and the reset methods, so time spent paused
		// is not counted.
		timeElapsed = Time.time-lastTime;
		
		if (isTimerRunning) {
			timeCounter += timeElapsed*timeScaleFactor;
		}
		// getMillisecond and getFormattedTime read this copy, which only changes in doUpdate.
		// getTime reads timeCounter directly.
		currentTime = timeCounter;
		lastTime = Time.time;
	}
   
 	// sets up all the timer variables - ready for a restart
    public void setupTimer () {
        // Unlike resetTime, this also sets the timer running.
        timeElapsed=0;
        lastTime=0;
        timeCounter=0;
        currentTime=0;
        lastTime = Time.time;
        isTimerRunning = true;
    }
        	
 	// starts the timer from where it's got to
    public void startTime() {
        isTimerRunning = true;
		lastTime = Time.time; // Make sure we don't get a big timestep update here...
    }
	
	// stop the timer
	public void stopTime() {
		isTimerRunning = false;
	}
	
 	// resets the timer to zero
	public void resetTime () {
		// Leaves the running state as it was.
		timeElapsed=0;
        lastTime=0;
        timeCounter=0;
        currentTime=0;
        lastTime = Time.time;
	}
	
	public void pauseTime () {
		isTimerRunning = false;
	}
	
	public void resumeTime () {
		isTimerRunning = true;
		lastTime = Time.time; // Make sure we don't get a big timestep here...
	}
	
	// returns the timer as it is
	public float getTime () {
		return timeCounter;
	}
	
	// returns the current time in milliseconds
	public int getMillisecond () {
		// Seconds times 1000, truncated, e.g. 1.2345 gives 1234.
		float mill = currentTime*10;
        mill *= 100;
        return (int)mill;
	}

	// this routine calculates the minutes and seconds
    // it returns the minutes and seconds in a string format
	public string getFormattedTime() {
		// For example, 125.7 seconds gives "02:05". Minutes above 99 print three digits.
		int minute = ((int)currentTime)/60;
        int seconds = ((int)currentTime)%60;
        float mill = currentTime*1000;
        mill = ((int)mill)%99;
        string strSec = seconds.ToString();
        if (strSec.Length < 2 ) strSec = "0"+strSec;
        string strMin = minute.ToString();
        if (strMin.Length < 2 ) strMin = "0"+strMin;
        string strMill = mill.ToString();
        if (strMill.Length < 2 ) strMill = "0"+strMill;
		return strMin+":"+strSec;
	}
    
	public float getTimeElapsed() {
        return timeElapsed;
	}
	
	public int getFrameCnt()
	{
		return Time.frameCount;
	}
}

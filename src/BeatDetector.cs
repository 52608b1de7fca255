/*
 * Each frame, samples MusicAnalyzer over a two-second window centered on Elapsed and sends
 * AudioVisual a 500 by 200 grid. Each column draws a delta-height bar, tinted green by pitch, and
 * a white threshold mark. Gray center lines mark the current time.
 */
using UnityEngine;

public class BeatDetector : MonoBehaviour {

    public float Elapsed;
    
    public AudioVisual AudioVisual;
    
    private Color[] VisualData; 
    
    public MusicAnalyzer MusicAnalyzer;
    
	void Start () {
        MusicAnalyzer = MusicAnalyzer.Instance;
        VisualData = new Color[500 * 200];
        Elapsed = 0;
	}
	
	void Update () {  
        Elapsed += Time.deltaTime;
        
        var length = 500;
        for(int i = 0; i < length;  i++){        
            
            // i = 0 gives Elapsed - 1, i = 250 gives Elapsed, and i = 499 gives about Elapsed +
            // 0.996.
            float time = Elapsed + i/(length/2f) - 1;
            float delta, pitch, threshold;
            
            MusicAnalyzer.PlotChunk(time, out delta, out pitch, out threshold);
            for(var j = 1; j < 200; j++){
                float red = j < delta ? 1f : 0;
                float green = j < delta ? pitch * .05f : 0;
                VisualData[j * length + i] = new Color(red, green, 0);
            }
            
            // These bounds keep the rounded row inside the grid's 200 rows.
            if(threshold < 199 && threshold > 0){
                VisualData[length * Mathf.RoundToInt(threshold) + i] = Color.white; 
            }
        }
        for(int i = 0; i < 200; i++){        
            VisualData[i*length + 249] = Color.gray;
            VisualData[i*length + 250] = Color.grey;
        }
        
        AudioVisual.SetData(VisualData);
	}
    
}

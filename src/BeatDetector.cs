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
            
            // Spans two seconds around Elapsed: i=0 gives Elapsed-1, i=250 gives Elapsed, i=499
            // gives Elapsed+0.996.
            float time = Elapsed + i/(length/2f) - 1;
            float energy, value, deviation;
            
            MusicAnalyzer.PlotChunk(time, out energy, out value, out deviation);
            for(var j = 1; j < 200; j++){
                float prob = j < energy ? 1f : 0;
                float from = j < energy ? value * .05f : 0;
                VisualData[j * length + i] = new Color(prob, from, 0);
            }
            
            // Bounds keep the marker row inside the 200 rows.
            if(deviation < 199 && deviation > 0){
                VisualData[length * Mathf.RoundToInt(deviation) + i] = Color.white; 
            }
        }
        for(int i = 0; i < 200; i++){        
            // Columns 249 and 250 draw the line marking the current time.
            VisualData[i*length + 249] = Color.gray;
            VisualData[i*length + 250] = Color.grey;
        }
        
        AudioVisual.SetData(VisualData);
	}
    
}

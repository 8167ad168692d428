// Shows the chosen file's name; the form posts the file.
masterData.showFileName();
